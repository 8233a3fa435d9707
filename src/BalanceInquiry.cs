/*
 * Shows a random balance, then drives the keyboard through account number and customer name before
 * asking the computer to verify, and finally sends both entries for display. stepNumber sets the
 * order, stepping 0, 1, 2 and wrapping back to 0.
 */
using UnityEngine;

public class BalanceInquiry : BillAndCheck
{
    public override void assignRespectiveThings()
    {
        // Integer Random.Range excludes the top, so the amount is 30 to 79 and every label reads
        // like "$45.00".
        int amount = Random.Range(30, 80);
        for (int i = 0; i < totalAmount.Length; i++)
        {
            totalAmount[i].text = "$" + amount.ToString() + ".00";
        }
    }
    public override void giveCommandsToKeyBorad()
    {
        if (stepNumber == 0)
        {
            billAndCashManager.giveCommandToKeyBoad(accountNumberOfCustomer, "Please Enter The Account Number", billOrCheckName);
            stepNumber = 1;
        }
        else if (stepNumber == 1)
        {
            billAndCashManager.giveCommandToKeyBoad(nameOfCustomer, "Please Enter The Name of Customer", billOrCheckName);
            stepNumber = 2;
        }
        else if (stepNumber == 2)
        {
            billAndCashManager.giveCommandToComputerToVerify(billOrCheckName, 0);
            stepNumber = 0;
        }
    }
    public override void giveCommandsToComputer()
    {
        // Resets the sequence so the next keyboard command asks for the account number again.
        stepNumber = 0;
        string[] namesOfInputs = new string[2];
        Debug.Log("Hello Tom");
        namesOfInputs[0] = "Name of Customer: " + nameOfCustomer;
        namesOfInputs[1] = "Account No. of Customer: " + accountNumberOfCustomer;
        billAndCashManager.giveCommandToComputerToShow(namesOfInputs, totalAmountInDigits, billOrCheckName);
    }
}
