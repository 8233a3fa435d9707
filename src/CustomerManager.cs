/*
 * Holds four customer slots, filled at start by drawing Customer entries at random from
 * customerList without reusing an entry, and routes calls between GameManager and those slots by
 * slot number. Most methods either pass a slot number on to the matching Customer or pass a
 * customer event up to GameManager. Each slot's starting balance is drawn once, stored in
 * PlayerPrefs, and reloaded from there before the customer is sent for a ticket. The two drop
 * checks decide whether a dragged receipt or note landed on a customer and, if not, set a counter
 * on GameManager so its drop handler knows the next target to try.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class CustomerManager : MonoBehaviour
{
    [Header("Managers")]
    public GameManager gameManager;

    /// <summary>
    /// Slots indexed 0 to 3; every method taking a customerNumber indexes this array directly, so a
    /// number outside that range throws.
    /// </summary>
    public Customer[] customers;
    
    [Header("Scripts")]
    public List<Customer> customerList = new List<Customer>();  

    void Start()
    {
        customers = new Customer[4];
        int randomCustomer = 0;
        for (int i = 0; i < customers.Length; i++)
        {
            // Int Random.Range excludes the upper bound, so the pick is always a valid index while
            // the list is non-empty, and removing it stops one Customer filling two slots.
            // Example: with six entries the first pick is from 0 to 5, the next from 0 to 4.
            randomCustomer = Random.Range(0, customerList.Count);
            customers[i] = customerList[randomCustomer];
            customerList.RemoveAt(randomCustomer);
        }
    }

    public void sendPlayerForTicket(int customerNumber, int time, int rewad)
    {
        // The per-slot flag means the balance is drawn only once per slot across sessions; later
        // calls go straight to reloading the stored value. The key is the slot number, so
        // whichever Customer Start puts in that slot inherits the stored balance.
        if (PlayerPrefs.GetInt("IsBalanceGiveToCustomer"+ customerNumber, 0) == 0)
        {
            PlayerPrefs.SetInt("IsBalanceGiveToCustomer" + customerNumber, 1);
            // Int Random.Range gives a balance from 1000 to 1499.
            customers[customerNumber].balanceOfCustomer = Random.Range(1000, 1500);
            if (customerNumber == 0)
            {
                PlayerPrefs.SetInt(GameConstants.balanceOfCustomer1, customers[customerNumber].balanceOfCustomer);
            }
            else if (customerNumber == 1)
            {
                PlayerPrefs.SetInt(GameConstants.balanceOfCustomer2 , customers[customerNumber].balanceOfCustomer);
            }
            else if (customerNumber == 2)
            {
                PlayerPrefs.SetInt(GameConstants.balanceOfCustomer3, customers[customerNumber].balanceOfCustomer);
            }
            else if (customerNumber == 3)
            {
                PlayerPrefs.SetInt(GameConstants.balanceOfCustomer4, customers[customerNumber].balanceOfCustomer);
            }
        }
        // Runs on every call, so the balance used always comes from PlayerPrefs, both right after
        // the first draw and on later visits.
        giveAssignBalanceToCustomer(customerNumber);
        customers[customerNumber].sendPlayerForTicket(time, rewad);
    }

    /// <summary>
    /// Maps each slot 0 to 3 to its own stored key. A key that was never set loads 0, and any other
    /// slot number leaves the balance unchanged.
    /// </summary>
    public void giveAssignBalanceToCustomer(int customerNumber)
    {
        if (customerNumber == 0)
        {
            customers[customerNumber].balanceOfCustomer = PlayerPrefs.GetInt(GameConstants.balanceOfCustomer1, 0);
        }
        else if (customerNumber == 1)
        {
            customers[customerNumber].balanceOfCustomer = PlayerPrefs.GetInt(GameConstants.balanceOfCustomer2, 0);
        }
        else if (customerNumber == 2)
        {
            customers[customerNumber].balanceOfCustomer = PlayerPrefs.GetInt(GameConstants.balanceOfCustomer3, 0);
        }
        else if (customerNumber == 3)
        {
            customers[customerNumber].balanceOfCustomer = PlayerPrefs.GetInt(GameConstants.balanceOfCustomer4, 0);
        }
    }

    public bool isThisCustomerEntered(int customerNumber)
    {
        return customers[customerNumber].hasCustomerEnter; 
    }

    public void assignServices(int[] services, int customerNumber)
    {
        customers[customerNumber].assignCustomerService(services);
    }

    public void closeDoor()
    {
        gameManager.closeDoor();
    }

    public void showCustomerMenu(int customerNumber)
    {
        customers[customerNumber].showMenu();

    }

    public void enablTick(int customerNumber,int tickNumber)
    {
        customers[customerNumber].enablTick(tickNumber);
    }

    public void takOutRecipt()
    {
        gameManager.takOutRecipt();
    }

    public void zoomTicketMachine()
    {
        gameManager.zoomTicketMachine();
    }
    
    /// <summary>
    /// Walks the slots in order and acts on the first one flagged as touched by the dragged object.
    /// Token receipts close the ticket-machine zoom, and printer receipts report through
    /// GameManager.printerReciptGot. Both paths clear the flag, hide the receipt and reset its fill
    /// to 0 so it starts empty when shown again.
    /// </summary>
    public void checkIfReciptTriggerWithCustomer(GameObject recipt)
    {
        for (int i = 0; i < customers.Length; i++)
        {
            if (customers[i].isTriggerWithOtherObject && recipt.GetComponent<Recipt>().isToken)
            {
                customers[i].isTriggerWithOtherObject = false;
                SoundManager.instance.sparklesSound(1);
                Tutorial.instance.offTutorial();
                recipt.SetActive(false);
                recipt.GetComponent<Image>().fillAmount = 0;
                gameManager.zoomOutTicketMachine();
                return;
            }
            else if (customers[i].isTriggerWithOtherObject && recipt.GetComponent<Recipt>().isPrinterRecipt)
            {
                SoundManager.instance.sparklesSound(1);
                customers[i].isTriggerWithOtherObject = false;
                Tutorial.instance.offTutorial();
                recipt.GetComponent<Image>().fillAmount = 0;
                recipt.SetActive(false);
                gameManager.printerReciptGot();
                return;
            }
        }
        // Reached when no slot took the receipt, which includes a flagged slot paired with a
        // receipt that is neither a token nor a printer receipt. The value 1 makes
        // GameManager.itemDroped try the computer next.
        gameManager.reciptTriggerCounter = 1;
  
    }

    /// <summary>
    /// Only notes marked isGaddi are accepted. A match hands off to
    /// GameManager.cashGivenToCustomer, which moves on to the next service card.
    /// </summary>
    public void checkIfCashTriggerWithCustomer(GameObject cash)
    {
        for (int i = 0; i < customers.Length; i++)
        {
            if (customers[i].isTriggerWithOtherObject && cash.GetComponent<DragCurrency>().isGaddi)
            {
                Tutorial.instance.offTutorial();
                SoundManager.instance.sparklesSound(1);
                customers[i].isTriggerWithOtherObject = false;
                cash.SetActive(false);
                gameManager.cashGivenToCustomer();
                return;
            }
        }
        // On no match the counter becomes 2, a value the cash branch of itemDroped does not act
        // on, so the note simply goes back to its original position.
        gameManager.cashTriggerCounter = 2;
    }

    public void customerServed(int currentCustomer)
    {
        customers[currentCustomer].customerServed();
    }
    
    public void sendCustomerForSit(int customerNumber)
    {
        customers[customerNumber].sendCustomerForSit();
    }
    
    public void enableMachineButtons()
    {
        gameManager.enableMachineButtons();
    }

    public void disableMachineButtons()
    {
        gameManager.disableMachineButtons();
    }

    public void sendNextCustomer()
    {
        gameManager.sendNextCustomer();
    }
    public void sendNextCustomerToCashier()
    {
        gameManager.sendNextCustomerToCashier();
    }

    public void sendCustomerToCashierCounter(int currentCustomer)
    {
        customers[currentCustomer].sendCustomerToCashierCounter();
    }

    /// <summary>
    /// Applied to all four slots when the cashier phase starts.
    /// </summary>
    public void setStatToSit()
    {
        for (int i = 0; i < customers.Length; i++)
        {
            customers[i].setStatToSit();
        }
    }

    public void showCustomerCard(GameObject customer)
    {
        // Power-up buttons are enabled before the customer's card reaches the computer.
        gameManager.enableButtonsOfPowerUpd();
        gameManager.showCustomerCard( customer);
    }

    public void customerGonePrepareComputerForNewCustomerIfAvailable()
    {
        gameManager.customerGonePrepareComputerForNewCustomerIfAvailable();
    }

    public void giveRewardToCustomer(int customerReward)
    {
        gameManager.giveRewardToCustomer(customerReward);
    }

    public void timeRefreshOfCustomer(int currentCustomer)
    {
        customers[currentCustomer].refreshTime();
    }

    public void timeStopOfCustomer(int currentCustomer)
    {
        customers[currentCustomer].stopTime();
    }

    /// <summary>
    /// Called when a customer's time runs out; GameManager closes the open items of every
    /// subsystem.
    /// </summary>
    public void timeOverCloseAllItems()
    {
        gameManager.customerLeaveCloseItems();
    }

}
