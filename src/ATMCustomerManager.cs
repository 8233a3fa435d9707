using UnityEngine;

/// <summary>
/// Sends customers to the ATM machines. customers holds one customer per machine, indexed by its
/// atmNumber, and each is reused for the next customer at that machine.
/// </summary>
public class ATMCustomerManager : MonoBehaviour
{
    [Header("Managers")]
    public ATMGameManager gameManager;

    public ATMCustomer[] customers;

    [Header("Customer Base Things")]
    public int timeOfCustomer;
    public int rewardOfCustomer;

    [Header("Counters")]
    public int sentCustomers;
    public int leftCustomers;
    public int servedCustomers;

    void Start()
    {
        timeOfCustomer = PlayerPrefs.GetInt(GameConstants.timeOfCustomer, 0);
    }

    public void sendFirstCustomers()
    {
        for (int i = 0; i < customers.Length && sentCustomers < gameManager.totalCustomersOfLevel; i++)
        {
            sendCustomer(i);
        }
    }

    public void sendCustomer(int atmNumber)
    {
        sentCustomers++;
        customers[atmNumber].movePlayer(timeOfCustomer, rewardOfCustomer);
    }

    public void customerSeved(int atmNumber)
    {
        servedCustomers++;
        customerLeft(atmNumber);
    }

    public void customerTimesUp(int atmNumber)
    {
        customerLeft(atmNumber);
    }

    /// <summary>
    /// The freed machine takes the next customer. Once all have come and gone the clock is stopped
    /// and the level ends as on time out.
    /// </summary>
    public void customerLeft(int atmNumber)
    {
        leftCustomers++;
        if (sentCustomers < gameManager.totalCustomersOfLevel)
        {
            sendCustomer(atmNumber);
        }
        else if (leftCustomers == gameManager.totalCustomersOfLevel)
        {
            gameManager.cashUIManager.stopTime();
            gameManager.timeOverDoGameComplete();
        }
    }
}
