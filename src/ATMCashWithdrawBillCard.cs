/*
 * Fills a bill card with a random card number from 100000 to 999998 and a due amount from 500 to
 * 999, shown after a dollar sign. Only the bare digits of the amount go to ATMcashWithdraw as the
 * keys the player must type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ATMCashWithdrawBillCard : MonoBehaviour
{
    public Text cardNumber;
    public Text dueAmount;
    string currentAmount;
    
    public ATMcashWithdraw cashWithdraw;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void displayCustomerBillDetail()
    {
        cardNumber.text = UnityEngine.Random.Range(100000,999999).ToString();
        currentAmount = UnityEngine.Random.Range(500, 1000).ToString();
        dueAmount.text ="$ " + currentAmount;
        cashWithdraw.convertCashStringToCharArray (currentAmount);
    }
}
