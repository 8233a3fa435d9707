/*
 * Moves one customer through the bank: walk in to the ticket machine, choose services, get a tick
 * as each service is done, sit, walk to the cashier, wait on a patience timer, then leave. Each
 * leg is a LeanTween move whose completion handler reads the state number passed in and either
 * starts the next leg or calls back to CustomerManager. assignCustomerService fills
 * customerServices and isServicesSelected, and it must run before any tick is set. customerReward
 * is set on entry, halved at half time, set to zero on timeout and paid out in customerServed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Customer : MonoBehaviour
{
    #region Variables
    [Header("Managers")]
    public CustomerManager customerManager;
    [Header("GameObjects")]
    public GameObject CharacterMenu;
    public GameObject tickParent;

    public GameObject walkPosition, leftPosition, rightPosition, cashierPosition, finishPosition;

    [Header("Customer Services")]
    public Animator playerAnimation;
    public string nameOfCustomer, accountNumber;

    public int balanceOfCustomer;

    public bool[] isServicesSelected;
    public List<string> customerServices = new List<string>();

    [Header("UI Stuff")]
    public Sprite[] serviceSprites;
    public Image[] servicesImages;

    public Image patienceBar;

    [Header("Other Services")]
    public bool isTriggerWithOtherObject = false;

    public bool hasCustomerEnter = false;

    public bool isTimeFinish = false;

    public float timeOfCustomer = 0;

    public int customerReward = 0;

    public Coroutine timerCorroutine;

    public bool isMale;

    #endregion

    #region Start

    // Start is called before the first frame update
    void Start()
    {
        
    }

    #endregion

    #region Visual Functions
    public void setNativeSize()
    {
        GetComponent<Image>().SetNativeSize();
    }

    //function for send player near to machine
    public void sendPlayerForTicket(int time, int rewad)
    {
        // With integer arguments Random.Range excludes the upper bound, so the number is 10000 to
        // 99998, always five digits.
        accountNumber = Random.Range(10000, 99999).ToString();

        timeOfCustomer = time;

        customerReward = rewad;

        SoundManager.instance.customerEnterSound(1);

        hasCustomerEnter = true;
        transform.gameObject.SetActive(true);

        // On arrival, state 1 makes the handler move on to the left position with state 4, which
        // zooms the ticket machine.
        movePlayer(walkPosition, 1, 3);
    }

    //function for send player to sit in front of counter

    public void sendCustomerForSit()
    {
        CharacterMenu.SetActive(false);
        // Each child Image is switched off as well as the menu, so those images stay disabled even
        // when the menu is made active again, until something enables them.
        for (int i = 0; i < CharacterMenu.transform.childCount; i++)
        {
            CharacterMenu.transform.GetChild(i).GetComponent<Image>().enabled = false;
        }

        for (int i = 0; i < tickParent.transform.childCount; i++)
        {
            tickParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        playerAnimation.SetInteger("State", 2);
        // State 2 has no branch in the arrival handler, so the customer simply stops at the right
        // position.
        movePlayer(rightPosition, 3, 2);
    }

    // function for assign random services and shows instructions on ui
    public void assignCustomerService(int[] serviceNumbers)
    {
        int totalLenght = serviceNumbers.Length;

        // One flag per requested service, all starting false; the customer counts as finished once
        // every flag is true.
        isServicesSelected = new bool[totalLenght];

        for (int i = 0; i < totalLenght; i++)
        {
            // Codes run from 0 to 3. Any other code adds no service and shows no image, but it
            // still has a flag slot.
            if (serviceNumbers[i] == 0)
            {
                customerServices.Add(GameConstants.balanceIquiry);

                commonThingsOnAssignServices(i, 0);
            }

            if (serviceNumbers[i] == 1)
            {
                customerServices.Add(GameConstants.checkCash);

                commonThingsOnAssignServices(i, 1);
            }

            if (serviceNumbers[i] == 2)
            {
                // Code 2 picks the electricity or the gas bill with even odds, because the integer
                // Random.Range(0, 2) returns 0 or 1.
                if (Random.Range(0, 2) == 0)
                {
                    customerServices.Add(GameConstants.utilityBills0);
                }
                else
                {
                    customerServices.Add(GameConstants.utilityBills1);
                }
                
                commonThingsOnAssignServices(i, 2);
            }

            if (serviceNumbers[i] == 3)
            {
                customerServices.Add(GameConstants.cashDeposit);

                commonThingsOnAssignServices(i, 3);
            }
        }
    }

    public void commonThingsOnAssignServices(int imageNumber, int spritNumber)
    {
        // The image slot follows the position in serviceNumbers, and the sprite index equals the
        // service code.
        servicesImages[imageNumber].sprite = serviceSprites[spritNumber];
        servicesImages[imageNumber].enabled = true;
    }

    #endregion

    #region Move and State Functions
    //functions for move the player using lean tween
    public void movePlayer(GameObject positions, int state, int speed)
    { 
        SoundManager.instance.footStepsSound(0.6f);

        // The speed argument is used as the tween duration in seconds for both the scale and the
        // move, so 3 takes longer than 1.
        LeanTween.scale(gameObject, Vector3.one, speed);

        LeanTween.move(transform.gameObject, positions.transform.position, speed).setOnComplete(() =>
        {
            //close door on arrive and assign sorting for stoping overlaping effect
            customerManager.closeDoor();
            // Whatever the state, arrival closes the door, raises the sorting order to 4, clears
            // the trigger flag and stops the footstep sound.
            transform.GetComponent<Canvas>().sortingOrder = 4;

            isTriggerWithOtherObject = false;
            playerAnimation = transform.GetComponent<Animator>();
            playerAnimation.SetInteger("State", state);

            SoundManager.instance.soundAudioSource.Stop();

            // The chains are: 1 then 4 takes the customer from the entrance to the machine; 5
            // starts the patience timer at the cashier; 0 comes after leaving and hands the
            // cashier to the next customer.
            if (state == 1) //when reach the machine
            {
                movePlayer(leftPosition, 4, 1);
            }
            else if (state == 4) //zoom ticket machine and give option to player for select service
            {
                customerManager.zoomTicketMachine();
            }
            else if (state == 3)  //send next customer forward, when customer arrive in front of counter
            {
                transform.GetComponent<Canvas>().sortingOrder = 0;
                customerManager.sendNextCustomer();
            }
            else if (state == 5)
            {
                startTimerOfCustomer();
                customerManager.showCustomerCard(gameObject);
            }
            else if (state == 0)
            {
                customerManager.sendNextCustomerToCashier();
                playerAnimation.SetInteger("State", 5);
            }
        });
    }

    //function for show menu where services are shown
    public void showMenu()
    {
        SoundManager.instance.popUpSound(1);
        CharacterMenu.SetActive(true);
        customerManager.enableMachineButtons();
    }

    //show tick on complete service
    public void enablTick(int tickNumber)
    {
        if (tickNumber == 0)
        {
            // Each branch ticks only the first matching service; code 2 matches either bill
            // string.
            for (int i = 0; i < customerServices.Count; i++)
            {
                if (customerServices[i] == GameConstants.balanceIquiry)
                {
                    commonThingsOnTickMark(i);

                    break;
                }
            }
        }
        else if (tickNumber == 1)
        {
            for (int i = 0; i < customerServices.Count; i++)
            {
                if (customerServices[i] == GameConstants.checkCash)
                {
                    commonThingsOnTickMark(i);

                    break;
                }
            }
        }
        else if (tickNumber == 2)
        {
            for (int i = 0; i < customerServices.Count; i++)
            {
                if (customerServices[i] == GameConstants.utilityBills0 || customerServices[i] == GameConstants.utilityBills1)
                {
                    commonThingsOnTickMark(i);

                    break;
                }
            }
        }

        else if (tickNumber == 3)
        {
            for (int i = 0; i < customerServices.Count; i++)
            {
                if (customerServices[i] == GameConstants.cashDeposit)
                {
                    commonThingsOnTickMark(i);

                    break;
                }
            }
        }
    }

    public void commonThingsOnTickMark(int tickNumner)
    {
        // IndexOf returns the first position holding the same string, so for a service requested
        // twice, every call marks that first position.
        tickParent.transform.GetChild(customerServices.IndexOf(customerServices[tickNumner])).gameObject.SetActive(true);

        isServicesSelected[customerServices.IndexOf(customerServices[tickNumner])] = true;

        // Returns at the first unfinished service. The machine buttons are disabled and the
        // receipt produced only when every service is ticked.
        for (int i = 0; i < isServicesSelected.Length; i++)
        {
            if (!isServicesSelected[i])
            {
                return;
            }
        }

        customerManager.disableMachineButtons();
        customerManager.takOutRecipt();
    }

    //function for send customer in move to cashier
    public void sendCustomerToCashierCounter()
    {
        // setStatToSit turns the collider off, so it is turned back on here to let trigger
        // contacts register again at the cashier.
        GetComponent<BoxCollider2D>().enabled = true;
        transform.GetComponent<Canvas>().sortingOrder = 4;
        playerAnimation.SetInteger("State", 0);
        movePlayer(cashierPosition, 5, 3);
    }

    //check for collider
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider sets the flag and any exit clears it, so the flag does not record which
        // object is touching.
        isTriggerWithOtherObject = true;
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        isTriggerWithOtherObject = false;
    }

    public void startTimerOfCustomer()
    {
        // The handle is kept so that stopTime, refreshTime and customerServed can stop this run.
        timerCorroutine =StartCoroutine(runTimeOfCustomer(timeOfCustomer));
    }

    IEnumerator runTimeOfCustomer(float timer)
    {
        float constantTime = timer;

        isTimeFinish = false;

        float ratioToDecreas = 0;

        // Example with timeOfCustomer 10: halfTime is 5, and the bar shows 1.0, 0.9 and so on down
        // to 0.1 at one-second steps. The reward is halved when timer drops to 5, and the loop
        // ends after the tenth wait.
        float halfTime = Mathf.Floor(timer / 2);

        int voiceCounter = 0;

        patienceBar.transform.parent.gameObject.SetActive(true);
        while (true)
        {
            ratioToDecreas = timer / constantTime;

            patienceBar.fillAmount = ratioToDecreas;

            voiceCounter++;

            // A waiting voice plays every 15 ticks, but only if the shared sound source is idle;
            // the counter resets either way.
            if (voiceCounter == 15)
            {
                if (!SoundManager.instance.soundAudioSource.isPlaying)
                {
                    if (isMale)
                    {
                        SoundManager.instance.maleWaitingSound(0.5f);
                    }
                    else
                    {
                        SoundManager.instance.femaleWaitingSound(0.5f);
                    }
                }

                voiceCounter = 0;
            }

            timer -= 1;

            // halfTime is rounded down to a whole second, so an odd start time such as 15 halves
            // the reward at 7.
            if (timer == halfTime)
            {
                customerReward = customerReward / 2;
            }

            yield return new WaitForSeconds(1);
            if (timer <= 0)
            {
                isTimeFinish = true;
                break;
            }
        }

        // The loop exits only on timeout, so the reward is cleared before the customer is sent
        // away.
        customerReward = 0;

        customerServed();
    }

    public void customerServed()
    {
        // The manager is told first, whether the customer was served or timed out.
        customerManager.customerGonePrepareComputerForNewCustomerIfAvailable();

        if (!isTimeFinish)
        {
            if (isMale)
            {
                SoundManager.instance.maleHappySound(0.5f);
            }
            else
            {
                SoundManager.instance.femaleHappySound(0.5f);
            }

            customerManager.giveRewardToCustomer(customerReward);

            // The coroutine is stopped only on a normal serve. On timeout this method runs from
            // inside the coroutine, which ends after it anyway.
            StopCoroutine(timerCorroutine);
        }
        else
        {
            customerManager.timeOverCloseAllItems();
        }

        patienceBar.transform.parent.gameObject.SetActive(false);
        patienceBar.fillAmount = 0;
        playerAnimation.SetInteger("State", 1);
        // State 0 on arrival at the finish sends the next customer to the cashier.
        movePlayer(finishPosition, 0, 3);
    }

    public void setStatToSit()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        playerAnimation.SetInteger("State", 3);
    }

    public void increaseTime()
    {
    }

    //function for stop the timer of customer
    public void stopTime()
    {
        // Skipped once the timer has run out, because the coroutine has already finished.
        if (!isTimeFinish)
        {
            StopCoroutine(timerCorroutine);
        }
    }

    //function for restart the timer of customer
    public void refreshTime()
    {
        stopTime();

        // Restarts from the full timeOfCustomer, so the bar refills and halving can happen again;
        // a reward already halved stays halved.
        timerCorroutine = StartCoroutine(runTimeOfCustomer(timeOfCustomer));
    }

    #endregion
}
