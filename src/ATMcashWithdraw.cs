/*
 * Runs the cash-withdrawal screen of one ATM. Keypad presses are accepted only when they match the
 * next digit of a target amount, and once every digit matches, an enter prompt appears. Enter
 * passes the parsed amount to cashWithdrawn, which deducts it from the PlayerPrefs balance and
 * starts a timed card, thanks and receipt sequence. The key, clear, enter and exit handlers share
 * the typed text, its match position and the completion flag. convertCashStringToCharArray must
 * run before enterKeys, which reads the target array, and exitPressed does nothing until the
 * receipt step has set the completion flag.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class ATMcashWithdraw : MonoBehaviour
{

	/// <summary>
	/// Indexed by machineNumber. exitPressed uses slot 1 of each customer's machine buttons,
	/// helping hands and ticks.
	/// </summary>
	public ATMCustomer[] player;
	public int machineNumber;
	public ATMMachinesManager machines;
	public GameObject amountLabel;
	public GameObject processingText;
	public GameObject pressEnterLabel;
	public GameObject smallCard;
	public GameObject receipt;
	public GameObject enterCashAmountObj;
	public GameObject notEnoughAmount;
	public GameObject cashWithDrawAnim;
	public GameObject crossBtn;
	public GameObject enterBtn;
	public GameObject clearBtn;
	public GameObject wrongText;
	public GameObject thanksText;
	public GameObject doneBtn;


	/// <summary>
	/// Digits typed so far, shown on amountLabel and parsed into amount.
	/// </summary>
	public string value;

	public char[] stringForMatching;
	/// <summary>
	/// Target amount the keypad must reproduce. billArrayIdx is the position of the next expected
	/// digit, from 0 up to this array's length.
	/// </summary>
	public char[] stringForCashMatching;
	public int billArrayIdx;
	public int charArrayIdex;
	public int amountArrayIdx;

	bool amountEntered;
	bool isPinMatching = true;
	bool isCashWithdrawn;
	bool isEnterPressed = true;
	int amount;

	void Start()
	{
	}

	public void cashWithdraw()
	{
		enterCashAmountObj.SetActive(true);
	}

	public void convertCashStringToCharArray(string billAmount)
	{
		// Restarting at zero makes a new target start a fresh match, though value itself is not
		// cleared here.
		billArrayIdx = 0;
		stringForCashMatching = billAmount.ToCharArray();
	}

	public void enterKeys(string key)
	{
		// A key string may hold several characters, and each is checked in turn. Characters
		// arriving after the target is complete are ignored.
		char[] characters = key.ToCharArray();

		for (int i = 0; i < characters.Length; i++)
		{
			if (billArrayIdx < stringForCashMatching.Length)
			{
				if (stringForCashMatching[billArrayIdx] == characters[i])
				{
					// The nine-character cap keeps int.Parse within int range, since the largest
					// accepted value, 999999999, is below 2147483647. Matching digits beyond the
					// cap are dropped without advancing billArrayIdx.
					if (value.Length < 9)
					{
						Debug.Log("ohhhhhh no");
						SoundManager.instance.calculatorTypeSound(1);
						value = value + characters[i];
						amountLabel.GetComponent<Text>().text = value;
						billArrayIdx++;
						amount = int.Parse(value);
						clearBtn.GetComponent<Button>().enabled = true;
						amountEntered = true;

						// Example: for target "250", the keys 2, 5, 0 give value "2", "25", "250".
						// billArrayIdx then equals 3, the target length, and the enter prompt is
						// scheduled.
						if (billArrayIdx == stringForCashMatching.Length)
						{
							StartCoroutine(showPressEnter());

						}
					}

				}
				else
				{
					// A wrong digit leaves value and billArrayIdx unchanged, so the player retries
					// the same position. The warning hides after one second.
					SoundManager.instance.wrongPickSound(1);
					wrongText.SetActive(true);
					StartCoroutine(doOffWrongText(1));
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
		yield return new WaitForSeconds(0.1f);
		enterCashAmountObj.SetActive(false);
		pressEnterLabel.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		enterBtn.GetComponent<Button>().enabled = true;
	}

	public void enterPressed()
	{
		SoundManager.instance.buttonsSound(1);
		StopCoroutine(showPressEnter());
		pressEnterLabel.SetActive(false);
		processingText.SetActive(true);

		if (!isEnterPressed)
		{
			SoundManager.instance.popUpSound(1);
			value = string.Empty;
			amountLabel.GetComponent<Text>().text = value;
			StartCoroutine(enterCashAmount());
			isEnterPressed = true;
		}
		else
		{
			processingText.SetActive(false);
			if (amountEntered)
			{
				// Disabling enter before cashWithdrawn keeps a repeated press from withdrawing
				// again while the sequence plays. Nothing happens if no matching digit has been
				// typed yet.
				enterBtn.GetComponent<Button>().enabled = false;
				cashWithdrawn();
			}
		}

	}


	IEnumerator enterCashAmount()
	{
		SoundManager.instance.popUpSound(1);
		yield return new WaitForSeconds(2f);
		processingText.SetActive(false);
		enterCashAmountObj.SetActive(true);
	}


	/// <summary>
	/// Withdraws the typed amount from the balance kept in PlayerPrefs "CurrentCash". On success the
	/// card, animation and receipt sequence plays. Otherwise the entry is cleared and the
	/// insufficient notice shows for one second.
	/// </summary>
	public void cashWithdrawn()
	{
        int cash = PlayerPrefs.GetInt("CurrentCash", 0);
        SoundManager.instance.calculatorTypeSound(1);

        // With 100 or less stored, 50000 is added first. Example: a stored 80 becomes 50080, and a
        // 200 withdrawal leaves 49880. A request above the topped-up balance shows the
        // insufficient notice instead.
        if (cash <= 100)
        {
            int savedCash = PlayerPrefs.GetInt("CurrentCash", 0);
            int addedCash = 50000;
            int addNewAmount = savedCash + addedCash;
            PlayerPrefs.SetInt("CurrentCash", addNewAmount);

            int balance = PlayerPrefs.GetInt("CurrentCash", 0);
            Debug.Log("New added Amount" + addNewAmount);
            if (amount <= balance)
            {
                int newAMount = balance - amount;
                PlayerPrefs.SetInt("CurrentCash", newAMount);
				cashWithDrawAnim.SetActive (true);
                smallCard.SetActive(true);
				StartCoroutine(completeCashWithdraw());
			}
			else
			{
				SoundManager.instance.wrongPickSound(1);
				notEnoughAmount.SetActive(true);
				StartCoroutine(setOfffInsufficientText(1));
				// Clearing value and resetting billArrayIdx makes the player retype the target
				// from its first digit.
				value = string.Empty;
				billArrayIdx = 0;
				amountLabel.GetComponent<Text>().text = value;
			}
		}
		else
		{
            Debug.Log("Withdraww Customer NUmberrrrrr" + machineNumber);
            // In this branch the stored value is replaced by the customer's balanceAmount before
            // the comparison. Example: balanceAmount 1500 and amount 300 store 1200. This method
            // only reads balanceAmount and writes only PlayerPrefs.
            PlayerPrefs.SetInt("CurrentCash", player[machineNumber].balanceAmount);
            int balance = PlayerPrefs.GetInt("CurrentCash", 0);
            if (amount <= player[machineNumber].balanceAmount)
			{
				int newAMount = balance - amount;
				PlayerPrefs.SetInt("CurrentCash", newAMount);
                SoundManager.instance.cashOutSound(1);
				cashWithDrawAnim.SetActive (true);
                smallCard.SetActive(true);
				StartCoroutine(completeCashWithdraw());
			}
			else
			{
				SoundManager.instance.wrongPickSound(1);
				notEnoughAmount.SetActive(true);
				StartCoroutine(setOfffInsufficientText(1));
				value = string.Empty;
				billArrayIdx = 0;
				amountLabel.GetComponent<Text>().text = value;
			}
		}
	}



	IEnumerator setOfffInsufficientText(float time)
	{
		yield return new WaitForSeconds(time);
		notEnoughAmount.SetActive(false);
	}

	IEnumerator completeCashWithdraw()
	{
		// Timing: after two seconds the thanks text shows. One second later the receipt appears
		// and the completion flag that unlocks exitPressed is set. Two seconds after that the done
		// button appears.
		yield return new WaitForSeconds(2);
		enterCashAmountObj.SetActive(false);
		SoundManager.instance.sparklesSound(1);
		thanksText.SetActive(true);
        yield return new WaitForSeconds(1);

        SoundManager.instance.reciptOutSound(1);
        receipt.SetActive(true);
        isCashWithdrawn = true;
		yield return new WaitForSeconds(2);
		SoundManager.instance.popUpSound(1);
		doneBtn.SetActive(true);

    }


	public void clearPressed()
	{
		SoundManager.instance.buttonsSound(1);
		if (string.IsNullOrEmpty(value))
			return;
		// Removing the last digit and stepping billArrayIdx back means the next key must match
		// that removed digit again. An empty entry returns before the index is touched.
		value = value.Remove(value.Length - 1);
		billArrayIdx--;
		amountLabel.GetComponent<Text>().text = value;
	}

	public void exitPressed()
	{
		if (isCashWithdrawn)
		{
			SoundManager.instance.buttonsSound(1);
			machines.CashMachine.SetActive(false);
			SoundManager.instance.tickSound(1);

			player[machineNumber].machineBtns[1].GetComponent<Button>().enabled = false;
			player[machineNumber].machineHelpingHands[1].SetActive(false);
			player[machineNumber].machineTicks[1].SetActive(true);
			// Reopens the big machine screen if this customer still has an enabled task button;
			// otherwise the manager's cross-button handling runs for this machine.
			if (machines.isButtonEnabled(machineNumber))
			{
				machines.BigMachine[machines.bigMachinenumber].SetActive(true);

			}
			else
			{
				machines.crossBtnPressed(machineNumber);
			}
			SoundManager.instance.popUpSound(1);
        Debug.Log("exit withdrawn machine number" + machines.bigMachinenumber);
        Debug.Log("cash withdrawn Done completed...");
			// Resets the screen for the next customer. billArrayIdx restarts only when
			// convertCashStringToCharArray runs again.
			charArrayIdex = 0;
			isPinMatching = true;
			doneBtn.SetActive(false);
			receipt.SetActive(false);
			isCashWithdrawn = false;
            thanksText.SetActive(false);
			amountLabel.GetComponent<Text>().text = string.Empty;
			value = string.Empty;
			isEnterPressed = true;
			smallCard.SetActive(false);
			cashWithDrawAnim.SetActive(false);
			enterBtn.GetComponent<Button>().enabled = false;

		}
	}

	public void customerTimesUp(int atmNumber)
	{
		// Calls for another machine number are ignored. Unlike exitPressed, this sets no tick and
		// closes the big machine rather than reopening it.
		if (atmNumber == machineNumber)
		{
            machines.CashMachine.SetActive(false);
			machines.BigMachine[atmNumber].SetActive(false);
			charArrayIdex = 0;
			isPinMatching = true;
			doneBtn.SetActive(false);
			receipt.SetActive(false);
			isCashWithdrawn = false;
			cashWithDrawAnim.SetActive (false);
			amountLabel.GetComponent<Text>().text = string.Empty;
			thanksText.SetActive(false);
			value = string.Empty;
			isEnterPressed = true;
			smallCard.SetActive(false);
			enterBtn.GetComponent<Button>().enabled = false;

		}

	}

}
