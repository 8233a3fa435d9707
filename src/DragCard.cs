/*
 * Lets the player drag a card image with the pointer while isMoveAble is set. The card is enlarged
 * and moved under a drag parent while held, and every release is reported to ATMGameManager, which
 * can send the card back with placeItemOnOriginalPosition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragCard : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    #region Variables
    [Header("Managers")]
    public ATMGameManager gameManager;
    [Header("GameObjects")]
    public GameObject basePosition;
    public GameObject parent, oldParent;

    [Header("Camera")]
    public Camera mainCamera;

    [Header("Variables")]
    public bool isMoveAble = false;

    public Sprite dragImage;
    public Sprite unDragImage;
    #endregion

    #region functions of interface components

    public void OnPointerDown(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            SoundManager.instance.itemPickSound(1);
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

            GetComponent<Image>().sprite = dragImage;

            GetComponent<Image>().SetNativeSize();

            // The card moves under parent while held; oldParent is restored only when
            // placeItemOnOriginalPosition sends the card back.
            transform.SetParent(parent.transform);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GetComponent<Image>().sprite = unDragImage;

        GetComponent<Image>().SetNativeSize();

        // Runs even when the card is not movable, so the manager hears about every release.
        gameManager.itemDroped(transform.gameObject);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isMoveAble)
        {
            Vector3 vector = Input.mousePosition;

            // Keeps the card 30 pixels above the pointer; a z of 100 makes ScreenToWorldPoint
            // place it 100 units in front of the camera.
            vector.y = vector.y + 30;
            vector.z = vector.z + 100;


            transform.position = mainCamera.ScreenToWorldPoint(vector);
        }
    }


    #endregion

    #region Functions

    //function for place item on original position when item not droped on drop box
    public void placeItemOnOriginalPosition()
    {
        if (isMoveAble)
        {
            LeanTween.move(transform.gameObject, basePosition.transform.position, 0.3f).setOnComplete(() =>
            {
                transform.SetParent(oldParent.transform);
                transform.localScale = Vector3.one;
            });
        }
    }
    #endregion
}
