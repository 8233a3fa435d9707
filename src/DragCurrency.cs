/*
 * Lets a UI currency item be picked up, dragged under the pointer and handed to the game manager
 * on release. The game manager can then send it back with placeItemOnOriginalPosition. Every
 * pointer handler does nothing unless isMoveAble is set. On pick-up the item becomes opaque,
 * native-sized and scaled to 1.2, and non-isGaddi items are moved under parent. The return tween
 * undoes these steps once the item reaches basePosition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragCurrency : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	[Header ("Managers")]
	public GameManager gameManager;
	[Header ("GameObjects")]
	public GameObject basePosition;
	public GameObject parent;
	public GameObject oldParent;
	[Header ("Camera")]
	public Camera mainCamera;
	[Header ("Variables")]
	public bool isMoveAble;
	public int currencyValue;
	public float hight;
	public float width;
	public bool isGaddi;
	public void OnPointerDown (PointerEventData eventData)
	{
		if (isMoveAble) {
			SoundManager.instance.itemPickSound (1.0f);
			gameObject.transform.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			if (!isGaddi) {
				gameObject.transform.SetParent (parent.transform);
			}

			gameObject.transform.GetComponent<Image> ().SetNativeSize ();
			gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (isMoveAble) {
			// Release passes the whole GameObject on; the item stays where it was dropped unless
			// placeItemOnOriginalPosition is called.
			gameManager.itemDroped (gameObject);
		}
	}

	public void OnDrag (PointerEventData eventData)
	{
		if (isMoveAble) {
			Vector3 mousePos = Input.mousePosition;
			// The point is lifted 30 screen pixels above the pointer. z, which is 0 in
			// Input.mousePosition, becomes 100: the distance in front of mainCamera at which
			// ScreenToWorldPoint places the point.
			mousePos.y = mousePos.y + 30.0f;
			mousePos.z = mousePos.z + 100.0f;
			transform.position = mainCamera.ScreenToWorldPoint (mousePos);
		}
	}

	public void placeItemOnOriginalPosition ()
	{
		LeanTween.move (gameObject, basePosition.transform.position, 0.3f).setOnComplete (delegate() {
			if (!isGaddi) {
				// Alpha 0 hides a non-isGaddi item at its rest spot; isGaddi items only get their
				// scale reset.
				gameObject.transform.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, 0.0f);
				// Restores the size (width, hight), undoing the SetNativeSize applied on pick-up.
				gameObject.transform.GetComponent<RectTransform> ().sizeDelta = new Vector2 (width, hight);
				gameObject.transform.SetParent (oldParent.transform);
			}
			gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		});
	}


}
