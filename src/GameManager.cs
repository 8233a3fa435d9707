/*
 * Coordinates one level of the bank game. On start it reads the chosen level and order index from
 * PlayerPrefs, takes the coin target from OrderData's JSON, unlocks items and shows the target
 * screen. Customers first enter through the lobby door, get their time, coins and services from
 * the JSON, and are seated; enableCashierModule then restarts currentCustomer at 0 and serves them
 * one by one at the counter. Dropped items go through itemDroped, which uses trigger counters
 * shared with CustomerManager to try each possible target in order. After the last customer, a
 * delayed completion either shows the rating dialogue or scores the earned coins against the
 * target.
 */
using System.Collections;
using System.Collections.Generic;
using ConsoliGSS.ads;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Header("Managers")]
    public CustomerManager customerManager;
    public CashUIManager cashUIManager;
    public BillAndCheckManager billAndCheckManager;
    public Machine machine;
    public DoorScript doorScript;
    public Computer computer;
    public KeyBoard keyBoard;
    public BankCash bankCash;
    public RecieveCurrenceyFromCustomer recieveCurrencyFromCustomer;
    public CurrencyManager currencyManager;
    public GameComplete gameComplete;
    public Scanner scanner;
    public UnlockingItemManager unlockingItemManager;
    
    [Header("Game Objects")]
    public GameObject loby;
    public GameObject cashierModule;
    /// <summary>
    /// Receipt objects, matched by Recipt.nameOfCard against the computer's first pending service.
    /// </summary>
    public GameObject[] recipt;
    public GameObject currencyOfCustomer;
    public GameObject[] currencyOfCustomerPosition;
    public GameObject rateDialogue;
    public GameObject[] rateDialoguePositions;
    public Animation adButton;

    [Header("Customer Base Things")]
    public int currentCustomer;
    public int totalCustomers;
    public int timeOfCustomer;
    public int rewardOfCustomer;

    [Header("Other Stuff")]
    public int levelNumber;
    /// <summary>
    /// Shared with CustomerManager. itemDroped resets each one to 0, and a failed check raises it
    /// so the following check in itemDroped runs.
    /// </summary>
    public int reciptTriggerCounter,cashTriggerCounter,recieveCurrencyTriggerCounter;
    /// <summary>
    /// Filled by assignDataToCustomer, then passed to both the machine and the current customer.
    /// </summary>
    public int[] serviceOfCustomer;
    public int targetCoins;
    public int achievedCoins;
    public int numberForLoadOrder;

    private void Start()
    {
        SoundManager.instance.changeTrack(SoundManager.instance.gamePlayMusic[UnityEngine.Random.Range(0, SoundManager.instance.gamePlayMusic.Length)]);
        // The stored level index is zero-based, so a stored 0 gives levelNumber 1.
        levelNumber = PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, 0) + 1;
        totalCustomers = PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers, 0);
        numberForLoadOrder = PlayerPrefs.GetInt(GameConstants.numberForGiveDataToGP, 0);
        // The order index picks the JSON order that supplies this target and, in
        // assignDataToCustomer, every customer's time, coins and tickets.
        targetCoins = (int)OrderData.instance.jsonObject["Orders List"][numberForLoadOrder]["Target"];
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 1)
        {
            unlockAllItems();
        }
        else
        {
            // Without the unlock-all flag, only items unlocked earlier are restored.
            unlockingItemManager.unlockItemsWhichAreUnlocked();
        }
        cashUIManager.showTargetScreen();
    }

    public void unlockAllItems()
    {
        unlockingItemManager.unlockAllThings();
    }

    public void startGame()
    {
        // The Animator is enabled first so the door animation can play.
        doorScript.GetComponent<Animator>().enabled = true;
        doorScript.doorOpen();
    }

    public void sendNextCustomer()
    {
        // Example: with totalCustomers 3 and currentCustomer 3, the increment gives 4, so the door
        // stays shut and the next button appears instead.
        currentCustomer++;
        if (currentCustomer <= totalCustomers)
        {
            cashUIManager.increaseCustomerNumberInUI(currentCustomer);
            doorScript.doorOpen();
        }
        else
        {
            cashUIManager.enableNextButton();
        }
    }

    public void nowEnterCustomer()
    {
        cashUIManager.increaseCustomerNumberInUI(currentCustomer);
        cashUIManager.setTotalCustomerInUI(totalCustomers);
        // hasCustomerEnter stops the same customer being set up twice. assignDataToCustomer must
        // run first because the three calls after it read the fields it fills.
        if (currentCustomer <= totalCustomers &&customerManager.isThisCustomerEntered(currentCustomer) == false)
        {
            assignDataToCustomer();
            machine.assignServicesNumbersToMachine(serviceOfCustomer);
            customerManager.assignServices(serviceOfCustomer, currentCustomer);
            customerManager.sendPlayerForTicket(currentCustomer,timeOfCustomer, rewardOfCustomer);
        }
    }

    public void assignDataToCustomer()
    {
        timeOfCustomer = (int)OrderData.instance.jsonObject["Orders List"][numberForLoadOrder]["Level"][currentCustomer]["Time"];
        rewardOfCustomer = (int)OrderData.instance.jsonObject["Orders List"][numberForLoadOrder]["Level"][currentCustomer]["Coins"];
        // Each customer entry holds Time, Coins and ticket keys, so Count minus 2 is taken as the
        // number of tickets. Example: an entry with Time, Coins, Ticket 1 and Ticket 2 has Count
        // 4, giving two services read from keys Ticket 1 and Ticket 2.
        serviceOfCustomer = new int[OrderData.instance.jsonObject["Orders List"][numberForLoadOrder]["Level"][currentCustomer].Count - 2];
        for (int i = 0; i < serviceOfCustomer.Length; i++)
        {
            serviceOfCustomer[i] = (int)OrderData.instance.jsonObject["Orders List"][numberForLoadOrder]["Level"][currentCustomer]["Ticket " + (i + 1)];
            Debug.Log(serviceOfCustomer[i]);
        }
    }

    public void itemDroped(GameObject item)
    {
        if (item.GetComponent<Recipt>() !=null)
        {
            // The counter is reset before each chain. The customer check sets it to 1 when no
            // customer takes the receipt, so the computer check runs; the scanner check runs only
            // if the counter is 2 after that. The receipt returns to its original position
            // whatever the outcome.
            reciptTriggerCounter = 0;
                 //check recpits
            if (reciptTriggerCounter == 0)
            {
                customerManager.checkIfReciptTriggerWithCustomer(item);
            }
                 //check recipt witch computer
            if (reciptTriggerCounter == 1)
            {
                computer.checkIfReciptTriggerWithComputer(item);
            }
                 // check recipt with scanner
            if (reciptTriggerCounter == 2)
            {
                     scanner.checkIfReciptTriggerWithComputer(item);
            }
            item.GetComponent<Recipt>().placeItemOnOriginalPosition();
        }  
        else if (item.GetComponent<DragCurrency>() != null)
        {
            // The bank board check runs first, and the customer check runs only if the counter is
            // 1 after it. A failed customer check sets 2, and the note returns to its starting
            // place either way.
            cashTriggerCounter = 0;
              //check cash note with cashier
            if (cashTriggerCounter == 0)
            {
                bankCash.checkIfCashTriggerWithBankBoard(item);
            }
              // chwck cash note with customer
            if (cashTriggerCounter == 1)
            {
                customerManager.checkIfCashTriggerWithCustomer(item);
            }
            item.GetComponent<DragCurrency>().placeItemOnOriginalPosition();
        }
        else if (item.GetComponent<ReciveCurrencyDrag>() != null)
        {
            // The dragged currency is put back only if recieveceMoney left the counter at 1.
            recieveCurrencyTriggerCounter = 0;
              //check currency with computer
            if(recieveCurrencyTriggerCounter == 0)
            {
                currencyManager.recieveceMoney(item);
            }
            if (recieveCurrencyTriggerCounter == 1)
            {
                item.GetComponent<ReciveCurrencyDrag>().placeItemOnOriginalPosition();
            }
        }

    }

    public void closeDoor()
    {
        doorScript.closeDoor();
    }

    public void showCustomerMenu()
    {
        customerManager.showCustomerMenu(currentCustomer);
        machine.runTutorial();
    }

    public void zoomTicketMachine()
    {
        // Enabling the Animator before setting the bool lets the zoom play; zooming out only
        // clears the bool.
        transform.GetComponent<Animator>().enabled=true;
        transform.GetComponent<Animator>().SetBool("Zoom In",true);
    }

    public void zoomOutTicketMachine()
    {
        transform.GetComponent<Animator>().SetBool("Zoom In",false);
    }

    public void sendCustomerForSit()
    {
        customerManager.sendCustomerForSit(currentCustomer);
    }

    public void enablTick(int tickNumber)
    {
        customerManager.enablTick(currentCustomer, tickNumber);
    }
    
    public void takOutRecipt()
    {
        machine.takOutRecipt();
    }
    
    public void enableMachineButtons()
    {

    }

    public void disableMachineButtons()
    {
        machine.disableMachineButtons();
    }

    public void enableCashierModule()
    {
        SoundManager.instance.sparklesSound(1);
        cashUIManager.disableNextButton();
        // Reparenting customerManager under cashierModule keeps the customers visible once the
        // lobby is hidden. currentCustomer restarts at 0 so serving begins with the first slot,
        // after every slot is set to its sit state.
        loby.SetActive(false);
        customerManager.transform.SetParent(cashierModule.transform);
        cashierModule.SetActive(true);
        currentCustomer = 0;
        customerManager.setStatToSit();
        StartCoroutine(playAnimationOfLockButton());
        customerManager.sendCustomerToCashierCounter(currentCustomer);
    }

    public void enableButtonsOfPowerUpd()
    {
        cashUIManager.enablePowerUpButtons();
    }

    public void showCustomerCard(GameObject customer)
    {
        // The computer gets the customer's data first. Then the receipt whose nameOfCard equals
        // the first pending service is shown with a tutorial hand pointing at the computer.
        // Nothing is shown when the customer has no services.
        computer.assignCustomerInformationToCumputer(customer);
        if (computer.customerServices.Count > 0)
        {
            for (int i = 0; i < recipt.Length; i++)
            {
                if (computer.customerServices[0].Equals(recipt[i].GetComponent<Recipt>().nameOfCard))
                {
                    Tutorial.instance.draggingHand(recipt[i], computer.gameObject);
                    recipt[i].SetActive(true);
                }
            }
            computer.enableProceedImage();
        }
    }

    public void showNextCustomerCard()
    {
        // Same selection as showCustomerCard but without reloading customer data. An empty service
        // list means every service is done, so the customer is marked served.
        if (computer.customerServices.Count > 0)
        {
            for (int i = 0; i < recipt.Length; i++)
            {
                if (computer.customerServices[0].Equals(recipt[i].GetComponent<Recipt>().nameOfCard))
                {
                    Tutorial.instance.draggingHand(recipt[i], computer.gameObject);
                    recipt[i].SetActive(true);
                }
            }
            computer.enableProceedImage();
        }
        else
        {
            Debug.Log("Yes " + computer.customerServices.Count);
            customerServed();
        }
    }

    public void sendNextCustomerToCashier()
    {
        // Cleanup runs before the increment so it applies to the customer who just left. Example:
        // with totalCustomers 2, customer 2 leaving makes currentCustomer 3, and completion starts
        // after a one-second wait.
        customerGonePrepareComputerForNewCustomerIfAvailable();
        currentCustomer++;
        if (currentCustomer <= totalCustomers)
        {
            customerManager.sendCustomerToCashierCounter(currentCustomer);
        }
        else
        {
            StartCoroutine(gameCompleted(1));
            Debug.Log("Level Complete");
        }
    }

    public void customerGonePrepareComputerForNewCustomerIfAvailable() // customer ne chalay jany ke baad agry users aenable the to computer ko 1st customer ke according set kr do
    {
        unlockingItemManager.refreshPowerUps();
        // Hides every receipt and the customer's currency so nothing from the last customer stays
        // on screen, then resets bank cash and the computer, after power-ups are refreshed.
        for (int i = 0; i < recipt.Length; i++)
        {
            recipt[i].SetActive(false);
        }
        currencyOfCustomer.SetActive(false);
        bankCash.prepareCashForNextCustomer();
        computer.customerGonePrepareComputerForNewCustomerIfAvailable();
    }

    public void customerServed()
    {
        customerManager.customerServed(currentCustomer);
    }

    public void assignInformationToBillAndChecks(string nameOfCustomer, string accountNumber)
    {
        billAndCheckManager.assignInformationToCheckBills(nameOfCustomer, accountNumber);
    }

    public void showBillOrCheck(string billOrCheckName)
    {
        billAndCheckManager.showBillOrCheck(billOrCheckName);
    }

    public void showBillOrCheckOnComputer(string billName)
    {
        billAndCheckManager.showBillOrCheckOnComputer(billName);
    }

    public void giveCommandToKeyBoad(string stringToAssign,string stringForCommand,string nameOfBillOrCheck)
    {
        keyBoard.assignThingsFromGameManager(stringToAssign,stringForCommand, nameOfBillOrCheck);
    }

    public void giveCommandToComputerToShow(string[] arrayToShowOnComputer, int totalAmountInDigits,string nameOfCustomer)
    {
        computer.giveCommandToComputerToShow(arrayToShowOnComputer,totalAmountInDigits, nameOfCustomer);
    }

    public void nextCommandForKeyBoard(string commandFromBillOrCheck)
    {
        billAndCheckManager.nextCommandForKeyBoard(commandFromBillOrCheck);
    }
    public void giveCommandToComputerToVerify(string billOrCheckName, int currency)
    {
        computer.giveCommandToComputerToVerify(billOrCheckName, currency);
    }

    public void printerReciptGot()
    {
        computer.printerReciptGot();
    }

    public void doneButtonClicked(int status)
    {
        SoundManager.instance.buttonsSound(1);
        // Status 1 hands over to the computer. Any other value shows the customer's currency with
        // a tutorial hand pointing at the current customer.
        if (status == 1)
        {
            computer.doneButtonClicked();
        }
        else
        {
            SoundManager.instance.sparklesSound(1);
            Tutorial.instance.draggingHand(currencyOfCustomer, customerManager.customers[currentCustomer].gameObject);
            currencyOfCustomer.SetActive(true);
        }
    }

    public void giveBreakAmountToCashier(List<double> cashGivenByCustomer, int totalAmountCurrency)
    {
        bankCash.giveBreakAmountToCashier(cashGivenByCustomer, totalAmountCurrency);
    }

    public void noteRecieved()
    {
        bankCash.noteRecieved();
    }

    public void takeMoneyFromCustomer(int amount)
    {
        SoundManager.instance.sparklesSound(1);
        // Raycasts stay off during the one-second tween so the note cannot be dragged. It grows
        // from half to full scale while moving between the two position markers, and only on
        // completion is the amount passed on and dragging restored.
        currencyOfCustomer.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
        currencyOfCustomer.transform.position = currencyOfCustomerPosition[0].transform.position;
        currencyOfCustomer.SetActive(true);
        currencyOfCustomer.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        LeanTween.scale(currencyOfCustomer, Vector3.one, 1);
        LeanTween.move(currencyOfCustomer,currencyOfCustomerPosition[1].transform.position,1).setOnComplete(()=> 
        {
            recieveCurrencyFromCustomer.giveMoneyToComputer(amount);
            currencyOfCustomer.SetActive(false);
            currencyOfCustomer.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
        }); 
    }

    public void openDrawer(int currency)
    {
       // Sets the change to return and makes every currency note draggable;
       // makeNotMovalbleCurrencyNotes turns dragging back off.
       bankCash.assignReturningBalanceToBankBoard(currency);
       currencyManager.makeMoveableAllCurrency();
    }

    public void cashGivenToCustomer()
    {
        showNextCustomerCard();
    }

    public void makeNotMovalbleCurrencyNotes()
    {
        currencyManager.makeNotMovableAllCurrency();
    }

    public void giveRewardToCustomer(int customerReward)
    {
        cashUIManager.giveRewardToCustomer(customerReward);
    }
    
    IEnumerator gameCompleted(int time)
    {
        // Waits the given seconds, then asks gameComplete whether it showed the rating dialogue.
        // When it returns false, the level is scored at once.
        yield return new WaitForSeconds(time);
        bool DialogueCalled = gameComplete.callRatingDialogue();
        if(!DialogueCalled)
        {
            commonThingsOnGameComplete();
        }
    }
    
    public void commonThingsOnGameComplete()
    {
        // Stars are 1 below the target, 2 at it and 3 above it. Only a result at or above the
        // target completes the level, so levelCompleted receives 2 or 3 and never 1. Example: with
        // target 100, 120 coins gives 3 stars, and 80 coins fails the level.
        int stars = 0;
        achievedCoins = cashUIManager.getEarnedCoins();
        if(achievedCoins < targetCoins)
        {
            stars = 1;
        }
        else if(achievedCoins == targetCoins)
        {
            stars = 2;
        }
        else if(achievedCoins > targetCoins)
        {
            stars = 3;
        }
        if (achievedCoins >= targetCoins)
        {
            gameComplete.levelCompleted(stars);
            
          
        }
        else
        {
            gameComplete.levelFailed();
        }
    }

    IEnumerator playAnimationOfAdButton()
    {
        // Int Random.Range gives 30 to 49 seconds before a 10-second play. The coroutine then
        // starts itself again, so it repeats until stopped.
        int randTime = UnityEngine.Random.Range(30, 50);
        yield return new WaitForSeconds(randTime);
        adButton.Stop();
        adButton.Play();
        yield return new WaitForSeconds(10);
        adButton.Stop();
        StartCoroutine(playAnimationOfAdButton());
    }

    public void clickOnAdButton()
    {
        ConsoliGSSUtills.logScreen("Ad Button Clicked of Gameplay");
        ConsoliGSSUtills.showAd(3);
        SoundManager.instance.buttonsSound(1);
    }

    public void callRateDialogue()
    {
        // The flag is set only by the like and don't-like buttons, so Not Now lets the dialogue
        // appear again later. Once the flag is set, the level is scored straight away.
        if(PlayerPrefs.GetInt("callRateDialogue",0)==0)
        {
            rateDialogue.transform.parent.gameObject.SetActive(true);
            LeanTween.move(rateDialogue, rateDialoguePositions[0].transform.position,0.3f).setOnComplete(()=> 
            {
                // A timeScale of 0 pauses timed gameplay once the dialogue is in place;
                // commonThingsOnRateDialogue sets it back to 1.
                Time.timeScale = 0;
            });
        }
        else
        {
            commonThingsOnGameComplete();
        }
    }

    public void clickOnLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue",1);
        commonThingsOnRateDialogue("Like Button Pressed from Rate Dialogue");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.melrovik.kidsgame.bank.cashier.manager");
    }

    public void clickOnDontLikeButton()
    {
        PlayerPrefs.SetInt("callRateDialogue", 1);
        commonThingsOnRateDialogue("Don't Like Button Pressed from Rate Dialogue");
        ConsoliGSSUtills.SendEmail("Bank Cashier Manager - Little Kids Game v1.0");
    }

    public void clickOnNotNow()
    {
        commonThingsOnRateDialogue("Not Now Button Pressed from Rate Dialogue");
    }

    public void commonThingsOnRateDialogue(string text)
    {
        // Time resumes first, and every button path ends by scoring the level.
        Time.timeScale = 1;
        ConsoliGSSUtills.logScreen(text);
        SoundManager.instance.buttonsSound(1);
        LeanTween.move(rateDialogue, rateDialoguePositions[1].transform.position, 0.3f);
        commonThingsOnGameComplete();
    }

    public void timeRefreshOfCustomer()
    {
        customerManager.timeRefreshOfCustomer(currentCustomer);
    }

    public void timeStopOfCustomer()
    {
        customerManager.timeStopOfCustomer(currentCustomer);
    }

    public void reciptScanedShowInfo()
    {
        computer.reciptScanedShowInfo();
    }

    IEnumerator playAnimationOfLockButton()
    {
        // Same loop as playAnimationOfAdButton and also drives adButton; it starts when the
        // cashier phase begins.
        int randTime = UnityEngine.Random.Range(30, 50);
        yield return new WaitForSeconds(randTime);
        adButton.Stop();
        adButton.Play();
        yield return new WaitForSeconds(10);
        adButton.Stop();
        StartCoroutine(playAnimationOfLockButton());
    }

    public void customerLeaveCloseItems()
    {
        // Runs when a customer's time runs out. Each subsystem closes its own open items, and the
        // tutorial hand is hidden.
        computer.closeItemsCustomerTimeOut();
        currencyManager.customerTimeOver();
        bankCash.customerTimeOver();
        billAndCheckManager.customerTimeOver();
        keyBoard.customerTimeOver();
        Tutorial.instance.offTutorial();
    }
}
