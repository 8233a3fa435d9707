/*
 * Flags whether a dragged currency note, meaning any collider that carries ReciveCurrencyDrag, is
 * overlapping this object's 2D trigger. Other colliders leave the flag unchanged.
 */
using UnityEngine;

public class RecieveCurrency : MonoBehaviour {

    public bool isTriggerWithOtherObject;
    public int currencyValue;

	// Use this for initialization
	void Start () {
		
	}

    public void OnTriggerEnter2D(Collider2D money)
    {
        if (money.GetComponent<ReciveCurrencyDrag>() != null)
        {
            isTriggerWithOtherObject = true;
        }
    }

    public void OnTriggerExit2D(Collider2D money)
    {
        if (money.GetComponent<ReciveCurrencyDrag>() != null)
        {
            isTriggerWithOtherObject = false;
        }
    }
}
