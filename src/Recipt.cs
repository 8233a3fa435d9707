/*
 * Makes a receipt or card draggable through Unity's pointer event interfaces. Pressing enlarges
 * the item and moves it under parent. Dragging makes it follow the pointer. Releasing always hands
 * it to GameManager.itemDroped, even when isMoveAble is false, and the manager decides what
 * happens next.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Recipt : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{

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

    //string that tells that recipt is Lamination or Regular or Token
    public string nameOfCard;
    public bool isMoveAble;
    public bool isToken;
    public bool isPrinterRecipt;

    public bool isCustomerCard;


    public void OnPointerDown(PointerEventData eventData)
    {
        if(isMoveAble)
        {
            SoundManager.instance.itemPickSound(1);
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            // The item is held under parent while dragged, and oldParent is restored only when it
            // is sent back.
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
            Vector3 updatedPosition = Input.mousePosition;
            // Input.mousePosition has z 0, so the added 100 places the point 100 units in front of
            // the camera. The item sits 30 pixels above the pointer.
            updatedPosition.y = updatedPosition.y + 30;
            updatedPosition.z = updatedPosition.z + 100;
            transform.position = mainCamera.ScreenToWorldPoint(updatedPosition);
        }
    }

    public void placeItemOnOriginalPosition()
    {
        if(isMoveAble)
        {
            // The parent and scale are restored only after the 0.3 s tween ends. Items that are
            // not movable are left where they are.
            LeanTween.move(gameObject, basePosition.transform.position, 0.3f).setOnComplete(() =>
            {
                transform.SetParent(oldParent.transform);
                transform.localScale = Vector3.one;
            });
        }
        
    }

}
