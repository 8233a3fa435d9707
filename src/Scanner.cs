/*
 * A scanning area that reacts when a customer card is dropped on it. The trigger callbacks set a
 * flag for any overlapping 2D collider. checkIfReciptTriggerWithComputer uses that flag and, for a
 * card, locks it and slides it across the scanner. A coroutine then wipes its image fill down,
 * resets the card and tells the GameManager. Every other case sets
 * gameManager.reciptTriggerCounter to 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Scanner : MonoBehaviour {

    [Header("Managers")]
    public GameManager gameManager;

    public GameObject[] positions;

    [Header("Other Stuff")]
    public bool isTriggerWithOtherObject;
    /// <summary>
    /// Any collider sets the flag, and the card check happens only at drop time.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        isTriggerWithOtherObject = true;
    }
    void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherObject = false;
    }
    public void checkIfReciptTriggerWithComputer(GameObject recipt)
    {
        if (isTriggerWithOtherObject && recipt.GetComponent<Recipt>().isCustomerCard)
        {
            Tutorial.instance.offTutorial();
            SoundManager.instance.creditCardswipSound(1);
            // The flag is cleared so that a further drop does not scan again until a new trigger
            // enter.
            isTriggerWithOtherObject = false;
            recipt.GetComponent<Recipt>().isMoveAble = false;
            // The card jumps to positions[0] and then tweens to positions[1] over the same half
            // second that the fill wipes down.
            recipt.transform.position = positions[0].transform.position;
            LeanTween.move(recipt, positions[1].transform.position, 0.5f);
            StartCoroutine(startAnimationOfRecipt(recipt, 0.5f));
        }
        else
        {
            gameManager.reciptTriggerCounter = 3;
        }

    }
    IEnumerator startAnimationOfRecipt(GameObject recipt, float time)
    {
        var constantTime = time;
        while (true)
        {
            // With time 0.5, the fill steps through 1, 0.8, 0.6, 0.4 and 0.2, one step every 0.1
            // s, until time reaches zero.
            var decreasingRatio = time / constantTime;
            recipt.GetComponent<Image>().fillAmount = decreasingRatio;
            time -= .1f;
            yield return new WaitForSeconds(.1f);
            if (time <= 0)
            {
                break;
            }
        }
        // The card is hidden and reset to movable, full fill and its base position before the
        // manager is told the scan is done.
        recipt.SetActive(false);
        recipt.GetComponent<Recipt>().isMoveAble = true;
        recipt.GetComponent<Image>().fillAmount = 1;
        recipt.transform.position = recipt.GetComponent<Recipt>().basePosition.transform.position;
        gameManager.reciptScanedShowInfo();
    }


}
