/*
 * Controls one ATM customer. movePlayer walks it in, then activeATM and showMenu select its
 * machine, pick a random order index, enable that order's helping hand and machine button, and
 * start a patience timer. runTimeOfCustomer drains the patience bar once per second and calls
 * customerServed when time runs out; customerServed is also the path for a served customer, where
 * it stops the timer. In both cases the customer walks out, is hidden and reset, and the customer
 * manager is told the outcome unless the game has timed out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ATMCustomer : MonoBehaviour
{
    public ATMCustomerManager atmCustomerManager;
    public ATMMachinesManager machines;
    public ATMBillPayment atmBillPAyment;
    public ATMcashWithdraw atmCashWithDraw;
    public ATMnumberScript atmNumberScript;
    public CardCatchScript cardCatchScript;
    public GameObject[] CustomerOrders;
    public GameObject[] MachineOrders;
    public GameObject[] OrderTicks;
    public GameObject[] machineHelpingHands;
    public GameObject nodeObjects;
    public GameObject[] machineBtns;
    public GameObject[] machineTicks;
    public GameObject patienceBarNewPos;
    public int balanceAmount;
    public int atmNumber;
    public GameObject receipt;
    public GameObject helpReceipt;
    public GameObject CharacterMenu;
    public GameObject destinitionObject;
    public bool isTriggerWithOtherObject;
    public Transform CustomerStartPosition;
    public float PlayerSpeed = 5.0f;
    public Image patienceBar;
    int idx;
    public int indexValue;
    public int machineNumber;

    public bool isTimeFinish;
    public float timeOfCustomer;
    public Coroutine timerCorroutine;
    public int rewardOfCustomer;
    public Animator playerAnimation, leftDoorAnimation, rightDoorAnimation , machineAnimator;
    public bool isMale;

    public void setNativeSize()
    {
        transform.GetComponent<Image>().SetNativeSize();
    }
    /// <summary>
    /// Raises the patience bar canvas to its new position, then grows the customer to full size
    /// while moving it to its node over 4 s. On arrival it plays a sound, sets animation state 5
    /// and starts activeATM after 1 s.
    /// </summary>
    public void movePlayer(int timeOfCustomer1, int rewardOfCustomer1)
    {
        patienceBar.transform.position = patienceBarNewPos.transform.position;
        patienceBar.transform.parent.transform.position = patienceBarNewPos.transform.position;
        patienceBar.transform.parent.gameObject.GetComponent<Canvas>().sortingOrder = 0;
        SoundManager.instance.footStepsSound(0.7f);
        transform.position=(CustomerStartPosition.position);
        timeOfCustomer = timeOfCustomer1;
        rewardOfCustomer = rewardOfCustomer1;
        transform.gameObject.SetActive(true);
        LeanTween.scale(transform.gameObject, Vector3.one, 4.0f);
        LeanTween.move(transform.gameObject, nodeObjects.transform.position, 4.0f).setOnComplete(() => {
            SoundManager.instance.soundAudioSource.Stop();
            SoundManager.instance.sparklesSound(1.0f);
            playerAnimation.SetInteger("State", 5);
            StartCoroutine(activeATM(1));  // activeATM  function is bellow this line
        });
    }
    IEnumerator activeATM(int time)
    {
        yield return new WaitForSeconds(time);
        machines.selectedMachineByCustomer(atmNumber);
        machineNumber = atmNumber;
        StartCoroutine(showMenu());  // showMenu function is bellow this line
    }
    IEnumerator showMenu()
    {
        yield return new WaitForSeconds(0.8f);
        CharacterMenu.SetActive(true);   // show Order of customer
        GameObject orderToShow = CustomerOrders[UnityEngine.Random.Range(0, CustomerOrders.Length)];
        // idx indexes CustomerOrders and is reused for machineHelpingHands and machineBtns, so
        // each machine's hands and buttons must be in the same order as the orders.
        idx = System.Array.IndexOf(CustomerOrders, orderToShow);// indeze of order
        
        startTimerOfCustomer();
        orderToShow.SetActive(true);
        indexValue = idx;
        // Show helping Hands
        GameObject hands =machines.BigMachine[machineNumber].transform.GetChild(0).GetChild(0).gameObject;
        for(int i=0; i< hands.transform.childCount; i++)
        {
            machineHelpingHands[i] = hands.transform.GetChild(i).gameObject;
        }
        machineHelpingHands[idx].SetActive(true);
        
        // Btns
        GameObject btns = machines.BigMachine[machineNumber].transform.GetChild(0).GetChild(1).gameObject;
        for (int i = 0; i < btns.transform.childCount; i++)
        {
            machineBtns[i] = btns.transform.GetChild(i).gameObject;
        }
        machineBtns[idx].GetComponent<Button>().enabled = true;
    }



    public void startTimerOfCustomer()
    {
       timerCorroutine= StartCoroutine(runTimeOfCustomer(timeOfCustomer));   // runTimeOfCustomer function is bellow this line
    }
    /// <summary>
    /// Example with timeOfCustomer 30: the fill goes 30/30, 29/30 and so on, one step per second,
    /// and the loop ends after 30 waits. Every 15 ticks a male customer plays a waiting voice, but
    /// only if no other sound is playing.
    /// </summary>
    IEnumerator runTimeOfCustomer(float timer)
    {
        float constantTime = timer;
        isTimeFinish = false;
        float ratioToDecreas = 0;
        patienceBar.transform.parent.gameObject.SetActive(true);
        int voiceCounter = 0;
        while(true)
        {
            ratioToDecreas = timer / constantTime;
            patienceBar.fillAmount = ratioToDecreas;
            timer-=1;
            voiceCounter++;
            if (voiceCounter == 15)
            {
                if (!SoundManager.instance.soundAudioSource.isPlaying)
                {
                    if (isMale)
                        SoundManager.instance.maleWaitingSound( 0.5f);
                }

                voiceCounter = 0;
            }
            yield return new WaitForSeconds(1.0f);
            if (timer <= 0.0f)
            {
                isTimeFinish = true;
                
                break;
            }
        }
       
        customerServed();

    }
  
    public void customerServed()
    {
        // A served customer stops the running timer, which relies on timerCorroutine having been
        // set by startTimerOfCustomer. A timed-out customer instead resets every machine panel for
        // this ATM.
        if (!isTimeFinish)
        {
            StopCoroutine(timerCorroutine);
        }
        else 
        {

            CharacterMenu.SetActive(false);
            machines.objHelp[atmNumber].SetActive(false);
            atmBillPAyment.customerTimesUp(atmNumber);
            atmCashWithDraw.customerTimesUp(atmNumber);
            atmNumberScript.customerTimeUp(atmNumber);
            cardCatchScript.thingToReset(atmNumber);
            
            
      
        }                                                       
    
        // All ticks and the patience bar are cleared on both paths.
        for(int i = 0; i < machineTicks.Length; i++)
        {
            machineTicks[i].SetActive (false);
        }
        patienceBar.transform.parent.gameObject.SetActive(false);
        patienceBar.transform.parent.gameObject.GetComponent<Canvas>().sortingOrder = 0;
        patienceBar.fillAmount = 0;

        playerAnimation.SetInteger("State", 1);
        LeanTween.move (transform.gameObject, machines.CustomerDestinationPosition.transform.position, 3.0f).setOnComplete (() => {
            // Shrinks the customer back to 0.4 scale and returns it to the start position;
            // movePlayer scales it up again on the next visit.
            transform.localScale = new Vector3(0.4f,0.4f,0.4f);
            playerAnimation.SetInteger("State", 5);
            gameObject.SetActive(false);
        transform.position = CustomerStartPosition.position;

        // The manager is notified only while the game is still running, with timed-out and served
        // customers reported separately.
        if (!atmCustomerManager.gameManager.isTimeOut)
                {
                   if (isTimeFinish)
                {
                    atmCustomerManager.customerTimesUp(atmNumber);

                }
                else
                {
                    atmCustomerManager.customerSeved(atmNumber);
                }
                }
        
       });
    }
    /// <summary>
    /// Acts only on visible customers. It resets the bill, withdraw and number panels itself,
    /// because customerServed does that only when isTimeFinish is set.
    /// </summary>
    public void sendAllCustomersBackTimesUp()
    {
        if (gameObject.activeSelf)
        {
            CharacterMenu.SetActive(false);
            atmBillPAyment.customerTimesUp(atmNumber);
            atmCashWithDraw.customerTimesUp(atmNumber);
            atmNumberScript.customerTimeUp(atmNumber);
            customerServed();
        }
       
    }
}
