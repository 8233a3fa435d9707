using UnityEngine;

/// <summary>
/// Drives one ATM level: target screen, level clock, customers at the machines, and finally the
/// served customers rated against the target.
/// </summary>
public class ATMGameManager : MonoBehaviour
{
    [Header("Managers")]
    public ATMCustomerManager atmCustomerManager;
    public CashUIManager cashUIManager;
    public CardCatchScript cardCatchScript;
    public GameComplete gameComplete;

    [Header("Level Things")]
    public int levelNumber;
    public int totalCustomersOfLevel;
    public int targetCustomers;
    public int totalLevelTime;
    public bool isTimeOut;

    void Start()
    {
        SoundManager.instance.changeTrack(SoundManager.instance.gamePlayMusic[UnityEngine.Random.Range(0, SoundManager.instance.gamePlayMusic.Length)]);
        // The stored level index starts at 0, so a stored 0 gives level 1.
        levelNumber = PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, 0) + 1;
        totalCustomersOfLevel = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers, 0);
        targetCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTargetCustomers, 0);
        totalLevelTime = PlayerPrefs.GetInt(GameConstants.selectedLevelTime, 0);
        cashUIManager.showTargetScreenOfAtmGame();
    }

    public void startGame()
    {
        cashUIManager.setTimeOfLevel(totalLevelTime);
        atmCustomerManager.sendFirstCustomers();
    }

    /// <summary>
    /// A dropped card is offered to the card slot, then always sent back to its place.
    /// </summary>
    public void itemDroped(GameObject item)
    {
        cardCatchScript.checkIfCardEnter(item);
        item.GetComponent<DragCard>().placeItemOnOriginalPosition();
    }

    public void giveRewardToCustomer(int customerReward)
    {
        cashUIManager.giveRewardToCustomer(customerReward);
    }

    /// <summary>
    /// Runs when the level clock ends, or when every customer has come and gone. isTimeOut keeps
    /// the customers sent away here from reporting back to the customer manager.
    /// </summary>
    public void timeOverDoGameComplete()
    {
        isTimeOut = true;
        for (int i = 0; i < atmCustomerManager.customers.Length; i++)
        {
            atmCustomerManager.customers[i].sendAllCustomersBackTimesUp();
        }
        int servedCustomers = atmCustomerManager.servedCustomers;
        if (servedCustomers < targetCustomers)
        {
            gameComplete.levelFailed();
        }
        else if (servedCustomers == targetCustomers)
        {
            gameComplete.levelCompleted(2);
        }
        else
        {
            gameComplete.levelCompleted(3);
        }
    }
}
