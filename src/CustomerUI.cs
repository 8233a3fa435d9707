/*
 * Shows how many customers have entered against a total, using two labels. The count starts at "0"
 * and the total is drawn as " / N" beside it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerUI : MonoBehaviour {

    //===============================Managers
    [Header("Managers")]
    public CashUIManager uiManager;

    //===============================Variables
    [Header("Variables")]
    public int totalCustomers;
    public int customerEnter;

    //===============================UI STuff
    [Header("UI Stuff")]
    public Text customerEnterText;
    public Text customerTotalText;
    // Use this for initialization
    void Start()
    {
        customerEnterText.text = "0";
    }

    public void setTotalcustomers(int customers)
    {
        customerTotalText.text = " / " + customers.ToString();
    }
    public void updateCustomer(int number)
    {
        // The given number replaces the count rather than adding to it.
        customerEnter = number;
        customerEnterText.text = customerEnter.ToString();
    }
}
