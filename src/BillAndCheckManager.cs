using UnityEngine;

/// <summary>
/// Fans customer data and commands out to every bill and check, and forwards their requests to
/// GameManager.
/// </summary>
public class BillAndCheckManager : MonoBehaviour
{
    #region Variables
    [Header("Managers")]
    public GameManager gameManager;

    [Header("Scripts")]
    public BillAndCheck[] billAndCheck;

    #endregion

    #region Functions
    //assign info to Credit Bill and checks
    public void assignInformationToCheckBills(string name, string accountNumber)
    {
        // Every bill and check gets the same customer, so whichever is shown later already
        // matches.
        for (int i = 0; i < billAndCheck.Length; i++)
        {
            billAndCheck[i].name.text = name;
            billAndCheck[i].nameOfCustomer = name;
            billAndCheck[i].accountNumber.text = accountNumber;
            billAndCheck[i].accountNumberOfCustomer = accountNumber;

            billAndCheck[i].assignRespectiveThings();
        }
    }

    //shows respective bil or checks
    public void showBillOrCheck(string billOrCheckName)
    {
        for (int i = 0; i < billAndCheck.Length; i++)
        {
            // Only the entry with the matching name is shown and given commands; all others are
            // hidden, and with no match all are hidden.
            if (billAndCheck[i].billOrCheckName.Equals(billOrCheckName))
            {
                billAndCheck[i].gameObject.SetActive(true);

                //give command that play acc give you
                billAndCheck[i].giveCommandsToKeyBorad();

            }
            else
            {
                billAndCheck[i].gameObject.SetActive(false);
            }
        }
    }

    //shows respective bil or checks
    public void showBillOrCheckOnComputer(string billName)
    {
        for (int i = 0; i < billAndCheck.Length; i++)
        {
            if (billAndCheck[i].billOrCheckName.Equals(billName))
            {
                billAndCheck[i].gameObject.SetActive(true);
                Debug.Log("Hello yes");
                //give command that play acc give you
                billAndCheck[i].giveCommandsToComputer();

            }
            else
            {
                billAndCheck[i].gameObject.SetActive(false);
            }
        }
    }

    //gives commands to key board
    public void giveCommandToKeyBoad(string stringToAssign, string stringForCommand, string nameOfBillOrCheck)
    {
        gameManager.giveCommandToKeyBoad(stringToAssign, stringForCommand, nameOfBillOrCheck);
    }

    //give next command on key borad
    public void nextCommandForKeyBoard(string commandFromBillOrCheck)
    {
        // Every entry with the matching name gets the next command, not only the first.
        for (int i = 0; i < billAndCheck.Length; i++)
        {
            if (billAndCheck[i].billOrCheckName.Equals(commandFromBillOrCheck))
            {
                //give next command that play acc give you
                billAndCheck[i].giveCommandsToKeyBorad();
            }
        }
    }

    //function for give command to comptuer to varify 
    public void giveCommandToComputerToVerify(string billOrCheckName, int currency)
    {
        gameManager.giveCommandToComputerToVerify(billOrCheckName, currency);
    }

    public void giveCommandToComputerToShow(string[] arrayToShowOnComputer, int totalAmountInDigits,string nameOfCustomer)
    {
        gameManager.giveCommandToComputerToShow(arrayToShowOnComputer,totalAmountInDigits, nameOfCustomer);
    }

    //disable all
    public void customerTimeOver()
    {
        // Hides the parent panel as well as each bill and check.
        transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < billAndCheck.Length; i++)
        {
            billAndCheck[i].gameObject.SetActive(false);
        }
    }

    #endregion
}
