/*
 * Fills a bill card with a random six-digit card number and due amount.
 */
using UnityEngine;
using UnityEngine.UI;
public class ATMbillCard : MonoBehaviour
{
    public Text cardNumber;
    public Text dueAmount;
    string currentAmount;
    public ATMBillPayment billPayment;

    void Start()
    {

    }

    public void displayCustomerBillDetail()
    {
        cardNumber.text = Random.Range(100000, 999999).ToString();
        // Amount is 100 to 499; the same string goes to billPayment.
        currentAmount = Random.Range(100, 500).ToString();
        dueAmount.text = "$ " + currentAmount;
        billPayment.convertBillStringToCharArray(currentAmount);
    }
}
