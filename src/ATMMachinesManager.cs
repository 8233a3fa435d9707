/*
 * Drives the ATM screens for a row of machines and sends each customer away once served.
 * showBigATMmachine opens card entry and stores the machine index in bigMachinenumber.
 * showBigATMmachineAfterPinEnter and the three service methods then read that index. Each service
 * method passes the index to its panel's script before starting it. crossBtnPressed closes the
 * screen, hides finished orders and, when three are done, rewards the customer and walks them out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ATMMachinesManager : MonoBehaviour
{

    public ATMGameManager gameManger;
	public CardCatchScript cardCatchScript;
    public GameObject[] atmMachines;
    public GameObject[] BigMachine;
    public GameObject BalanceMachine, CashMachine, BillMachine, cardEnterMachine;
	public GameObject[] patienceBar; 
	/// <summary>
	/// Index of the machine whose big screen is open; showBigATMmachine must run before the other
	/// screen methods, which all read it.
	/// </summary>
	public int bigMachinenumber;
    public Transform CustomerDestinationPosition;

	public Transform CustomerStartPosition;
	
	public Transform[] patienceBarNewPos;
	public Transform patienceBarBigMachineScrPos;
	public GameObject[] objHelp;
	public int servingMAchineNumber;
	public ATMCustomer[] customer;

    void Start()
    {
        
    }

    void Update()
    {
        
    }


	public void selectedMachineByCustomer(int val)
	{
		objHelp[val].SetActive(true);
		atmMachines[val].GetComponent<Button>().enabled = true;

	}

    public void showBigATMmachineAfterPinEnter()
    {
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        BigMachine[bigMachinenumber].SetActive(true);
        atmMachines[bigMachinenumber].transform.GetChild(0).gameObject.SetActive(false);
		// Sorting order 5 draws the patience bar above the big screen; crossBtnPressed restores
		// order 0 and its patienceBarNewPos position.
		patienceBar[bigMachinenumber].GetComponent<Canvas>().sortingOrder = 5;
		patienceBar[bigMachinenumber].transform.position = patienceBarBigMachineScrPos.transform.position;

	}

    public void showBigATMmachine(int number)
    {
        cardEnterMachine.SetActive(true);
		cardCatchScript.activeMAchineNumber = number;
		
        bigMachinenumber = number;
    }
    public void showCheckBalanceMachine()
    {
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        BalanceMachine.SetActive(true);
        // The machine number is written before checkBalance runs so the panel works on this
        // machine; the cash and bill methods keep this order.
        BalanceMachine.transform.GetChild(1).GetComponent<ATMnumberScript>().machineNumber = bigMachinenumber;
        BigMachine[bigMachinenumber].SetActive(false);
        BalanceMachine.transform.GetChild(1).GetComponent<ATMnumberScript>().checkBalance();


    }

    public void showCashWithdrawMachine()
    {
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        CashMachine.SetActive(true);
        CashMachine.transform.GetChild(1).GetComponent<ATMcashWithdraw>().machineNumber = bigMachinenumber;
        BigMachine[bigMachinenumber].SetActive(false);
        CashMachine.transform.GetChild(1).GetComponent<ATMcashWithdraw>().cashWithdraw();



    }

    public void showBillPaymentMachine()
    {
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        BillMachine.SetActive(true);
        BillMachine.transform.GetChild(1).GetComponent<ATMBillPayment>().machineNumber = bigMachinenumber;
        BigMachine[bigMachinenumber].SetActive(false);
        BillMachine.transform.GetChild(1).GetComponent<ATMBillPayment>().payBill();



    }
    /// <summary>
    /// Returns true at the first enabled machine button; false when all are disabled or the
    /// customer has none.
    /// </summary>
    public bool isButtonEnabled(int number)
    {
        for (int i = 0; i < customer[number].machineBtns.Length; i++)
        {
            if (customer[number].machineBtns[i].GetComponent<Button>().enabled)
            {
                return true;
            }
        }
        return false;
    }

    public void crossBtnPressed(int num)
    {
        SoundManager.instance.buttonsSound(1f);
        // The serving index comes from bigMachinenumber, not num, so the bar and customer handled
        // below belong to the machine last opened.
        servingMAchineNumber = bigMachinenumber; 
        BigMachine[num].SetActive(false);
		patienceBar[servingMAchineNumber].GetComponent<Canvas>().sortingOrder = 0;
		patienceBar[servingMAchineNumber].transform.position = patienceBarNewPos[servingMAchineNumber].transform.position;


		// x counts disabled buttons; each one marks a finished order, whose icon at the same index
		// is hidden.
		int x = 0;
        for (int i = 0; i < customer[servingMAchineNumber].machineBtns.Length; i++)
        {
            if (!customer[servingMAchineNumber].machineBtns[i].GetComponent<Button>().enabled)
            {
                customer[servingMAchineNumber].CustomerOrders[i].SetActive(false);
				x++;
            }
            // At three disabled buttons the customer counts as served: happy sound by gender, menu
            // and bar hidden, reward paid, then a three-second walk out.
            if (x == 3)
            {
                if(customer[servingMAchineNumber].isMale)
                {
                    SoundManager.instance.maleHappySound(0.5f);
                }
                else
                {
                    SoundManager.instance.femaleHappySound(0.5f);
                }
                customer[servingMAchineNumber].CharacterMenu.SetActive(false);
				patienceBar[servingMAchineNumber].SetActive(false);
				customer[servingMAchineNumber].playerAnimation.SetInteger("State", 1);
				gameManger.giveRewardToCustomer(customer[servingMAchineNumber].rewardOfCustomer);
                // The callback keeps the machine it started with, since servingMAchineNumber may
                // change before the 3-second move ends.
                int leaving = servingMAchineNumber;
                LeanTween.move(customer[leaving].gameObject, CustomerDestinationPosition.transform.position, 3f).setOnComplete(()=> {
                    // After the walk the customer is reset for reuse at scale 0.4, animation state
                    // 5, hidden at the start position, before customerServed runs.
                    customer[leaving].transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
					customer[leaving].playerAnimation.SetInteger("State", 5);
					customer[leaving].gameObject.SetActive(false);
                    customer[leaving].gameObject.transform.position = CustomerStartPosition.position;
					Debug.Log(leaving + "This PErson will Enter");
                        customer[leaving].customerServed();

                });
                
               
            }

            
        }


    }
}
