/*
 * Matches a dropped currency note against the receiving slots, and switches the draggable notes
 * between movable and fixed. A note is accepted only by a slot that is currently touched and has
 * the same currencyValue.
 */
using UnityEngine;

public class CurrencyManager : MonoBehaviour
{
    #region Variables

    [Header("Managers")]
    public GameManager gameManager;

    [Header("Scripts")]
    public RecieveCurrency[] recieveCurrency;

    public DragCurrency[] dragCurrency;
    #endregion

    #region Functions

    //this function run when recieving position triggered with the money
    public void recieveceMoney(GameObject money)
    {
        for (int i = 0; i < recieveCurrency.Length; i++)
        {
            // The first slot that is both triggered and equal in value takes the note. Its trigger
            // flag is cleared so the same contact cannot accept a second note.
            if (recieveCurrency[i].isTriggerWithOtherObject && money.GetComponent<ReciveCurrencyDrag>().currencyValue == recieveCurrency[i].currencyValue)
            {
                SoundManager.instance.currencyNoteSound(1);
                recieveCurrency[i].isTriggerWithOtherObject = false;

                Destroy(money);

                gameManager.noteRecieved();
                return;
            }
        }

        // Reached only when no slot matched; the note is not destroyed and the game manager's
        // counter is set to 1.
        gameManager.recieveCurrencyTriggerCounter = 1;
    }

    //make all currency item movable
    public void makeMoveableAllCurrency()
    {
        for (int i = 0; i < dragCurrency.Length; i++)
        {
            dragCurrency[i].isMoveAble = true;
        }
    }


    //make all currency item not movable
    public void makeNotMovableAllCurrency()
    {
        for (int i = 0; i < dragCurrency.Length; i++)
        {
            dragCurrency[i].isMoveAble = false;
        }
    }

    public void customerTimeOver()
    {
    }
    #endregion
}
