/*
 * Runs the balance-check screen of one ATM. PIN keys are accepted only when they match the next
 * character of stringForMatching, and after four matches an enter prompt appears. Enter, or
 * checkBalance directly, starts showBalance. After five seconds it copies the customer's
 * balanceAmount into PlayerPrefs "CurrentCash" and shows the balance, followed by the card,
 * receipt and done button. exitPressed acts only once that sequence has set isBalanceCheckDone; it
 * then ticks the customer's task and returns control to ATMMachinesManager.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class ATMnumberScript : MonoBehaviour
{

	/// <summary>
	/// Indexed by machineNumber. exitPressed uses slot 0 of each customer's machine buttons,
	/// helping hands and ticks.
	/// </summary>
	public ATMCustomer[] player;
	public int machineNumber;
	public GameObject monitor;
	public GameObject balanceLabel;
	public GameObject processingText;
	public GameObject pressEnterLabel;
	public GameObject smallCard;
	public GameObject balanceObj;
	public GameObject receipt;
	public GameObject enterBtn;
	public GameObject wrongText;
	public GameObject crossBtn;
	public GameObject doneBtn;
	public GameObject enterPinObj;
	public GameObject processingObj;


	public string value;
	public Animator textAnimator;
	public Animator wrongTextAnimator;
	public ATMMachinesManager machinesScript;

	public char[] stringForMatching;
	public int charArrayIdex;


	bool isBalanceCheckDone;

	void Start()
	{
	}

	public void checkBalance()
	{
		processingObj.SetActive(true);
		StartCoroutine(showBalance());
	}

	public void convertStringToCharArray(string stringForConvert)
	{
		// Must run before enterKeys, which reads this array. It also restarts matching at the
		// first character.
		charArrayIdex = 0;
		stringForMatching = stringForConvert.ToCharArray();
	}

	public void enterKeys(string key)
	{
		textAnimator.enabled = false;
		enterPinObj.SetActive(true);
		char[] characters = key.ToCharArray();

		for (int i = 0; i < characters.Length; i++)
		{
			if (charArrayIdex < stringForMatching.Length)
			{
				if (stringForMatching[charArrayIdex] == characters[i])
				{
					SoundManager.instance.calculatorTypeSound(1);
					value = value + characters[i];
					monitor.GetComponent<Text>().text = value;
					wrongTextAnimator.enabled = false;
					charArrayIdex++;
					// The prompt depends on four matches, not on the target length. A shorter
					// target never reaches it, and a longer one shows it after the fourth
					// character while later characters can still be typed. Example: target "1234"
					// shows it after the 4.
					if (charArrayIdex == 4)
						StartCoroutine(showPressEnter());
				}
				else
				{
					// A mismatch leaves charArrayIdex and value unchanged. The warning hides after
					// 0.1 seconds.
					SoundManager.instance.wrongPickSound(1);
					wrongText.SetActive(true);
					StartCoroutine(doOffWrongText(0.1f));
				}
			}

		}

	}

	IEnumerator doOffWrongText(float time)
	{
		yield return new WaitForSeconds(time);
		wrongText.SetActive(false);
	}

	IEnumerator showPressEnter()
	{
		SoundManager.instance.popUpSound(1);
		yield return new WaitForSeconds(1);
		pressEnterLabel.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		enterBtn.GetComponent<Button>().enabled = true;
	}

	public void enterPressed()
	{
		SoundManager.instance.buttonsSound(1);
		pressEnterLabel.SetActive(false);
		processingText.SetActive(true);
		StartCoroutine(showBalance());
        enterBtn.GetComponent<Button>().enabled = false;
    }
   
    IEnumerator showBalance()
	{
		yield return new WaitForSeconds(5);
        processingObj.SetActive(false);
        processingText.SetActive(false);
        // PlayerPrefs is overwritten with the customer's balance on every check. At 100 or less,
        // 80000 is added and shown, so a balance of 60 is stored and shown as 80060. Above 100,
        // balanceAmount is shown and PlayerPrefs keeps that same value.
        PlayerPrefs.SetInt("CurrentCash", player[machineNumber].balanceAmount);

        int cash = PlayerPrefs.GetInt("CurrentCash", 0);
        if (cash <= 100)
        {
            int amount = PlayerPrefs.GetInt("CurrentCash", 0);
            //update amount
            int addedCash = 80000;
            int addNewAmount = amount + addedCash;
            PlayerPrefs.SetInt("CurrentCash", addNewAmount);

            int newAmount = PlayerPrefs.GetInt("CurrentCash", 0);
            balanceLabel.GetComponent<Text>().text = newAmount.ToString();

        }
        else
        {
            balanceLabel.GetComponent<Text>().text = player[machineNumber].balanceAmount.ToString();
        }




        SoundManager.instance.sparklesSound(1);
        balanceObj.SetActive(true);
		// The card, receipt and done button follow at 0.7, 0.7 and 0.5 second steps.
		// isBalanceCheckDone is set with the receipt, which is what unlocks exitPressed.
		yield return new WaitForSeconds(0.7f);
		
		SoundManager.instance.creditCardOutSound(1);
		smallCard.SetActive(true);
		yield return new WaitForSeconds(0.7f);
		
		receipt.SetActive(true);
		isBalanceCheckDone = true;
		yield return new WaitForSeconds(0.5f);
		SoundManager.instance.popUpSound(1);
		doneBtn.SetActive(true);
        
    }

	public void exitPressed()
	{
		if (isBalanceCheckDone)
		{
			SoundManager.instance.buttonsSound(1);
			machinesScript.BalanceMachine.SetActive(false);
			player[machineNumber].machineBtns[0].GetComponent<Button>().enabled = false;

			SoundManager.instance.tickSound(1);
			player[machineNumber].machineHelpingHands[0].SetActive(false);
			player[machineNumber].machineTicks[0].SetActive(true);

			// Reopens the big machine if this customer still has an enabled task button; otherwise
			// the manager's cross-button handling runs for this machine.
			if (machinesScript.isButtonEnabled(machineNumber))
			{
				machinesScript.BigMachine[machinesScript.bigMachinenumber].SetActive(true);

            }
			else
			{
				machinesScript.crossBtnPressed(machineNumber);
			}

			SoundManager.instance.popDownSound(1);
			Debug.Log("exit check balance machine number"+machinesScript.bigMachinenumber);
			charArrayIdex = 0;
			receipt.SetActive(false);
			isBalanceCheckDone = false;
			doneBtn.SetActive(false);
			balanceObj.SetActive(false);
			smallCard.SetActive(false);
			value = string.Empty;
			monitor.GetComponent<Text>().text = value;

		}
	}
	public void customerTimeUp(int atmNumber)
	{
		// Calls for another machine number are ignored. Unlike exitPressed, this sets no tick and
		// closes the big machine.
		if (atmNumber == machineNumber)
		{
			machinesScript.BalanceMachine.SetActive(false);
			machinesScript.BigMachine[atmNumber].SetActive(false);
			charArrayIdex = 0;
			receipt.SetActive(false);
			isBalanceCheckDone = false;
			doneBtn.SetActive(false);
			balanceObj.SetActive(false);
			smallCard.SetActive(false);
			value = string.Empty;
			monitor.GetComponent<Text>().text = value;
		}
	}

}
