/*
 * Drags currency notes in the same way as Recipt. Pressing plays the note sound, sizes the image
 * to its sprite and enlarges it. Dragging follows the pointer with an offset, and releasing
 * reports to the GameManager. Unlike Recipt, placeItemOnOriginalPosition sends the note back
 * without checking isMoveAble.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ReciveCurrencyDrag : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

    //===============================GameObjects
    [Header("GameObjects")]
    public GameObject basePosition;
    public GameObject parent;
    public GameObject oldParent;

    //===============================Managers
    [Header("Managers")]
    public GameManager gameManager;

    //===============================Camera
    [Header("Camera")]

    public Camera mainCamera;

    [Header("Variables")]
    
    public bool isMoveAble;
    public int currencyValue;


    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            SoundManager.instance.currencyNoteSound(1);
            // Native size is applied first, so the 1.2 scale works on the sprite's own pixel size.
            transform.GetComponent<Image>().SetNativeSize();
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            transform.SetParent(parent.transform);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        gameManager.itemDroped(gameObject);
        
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            // With z 0 from the mouse plus 100, the note sits 100 units in front of the camera and
            // 30 pixels above the pointer.
            Vector3 updatedPosition = Input.mousePosition;
            updatedPosition.y = updatedPosition.y + 30;
            updatedPosition.z = updatedPosition.z + 100;
            transform.position = mainCamera.ScreenToWorldPoint(updatedPosition);
        }
    }

    public void placeItemOnOriginalPosition()
    {
        LeanTween.move(gameObject, basePosition.transform.position, 0.3f).setOnComplete(() =>
        {
            transform.SetParent(oldParent.transform);
            // The scale goes back to one but the native size stays, because the image size is not
            // reset.
            transform.localScale = Vector3.one;
        });
    }
}
