/*
 * Detects an ATM card dragged into the card slot, then collects the PIN for the active machine.
 * The trigger callbacks track whether a DragCard collider overlaps this object. checkIfCardEnter
 * accepts a card only while that flag is set, hiding the card and showing the PIN prompt. PIN keys
 * must match the next character of stringForMatching, and after four matches the enter prompt
 * appears. Enter resets this screen half a second later, then asks ATMMachinesManager to show the
 * big machine.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;


public class CardCatchScript : MonoBehaviour
{

	public bool isTriggerWithOtherObject;

	public GameObject smallCard;
	public GameObject pinText;

	public string value;
	public Animator textAnimator;
	public Animator wrongTextAnimator;
	public ATMCardPin pinCodeScript;
	public ATMMachinesManager machinesScript;

	public char[] stringForMatching;
	public int charArrayIdex;


	bool isBalanceCheckDone;
	public GameObject enterCardText;
	public GameObject monitor;
	public GameObject processingText;
	public GameObject pressEnterLabel;
	public GameObject enterBtn;
	public GameObject wrongText;
	public GameObject enterPinObj;
	public GameObject atmcard;

	public int activeMAchineNumber;

	void Start()
	{
	}

	public void OnTriggerEnter2D(Collider2D other)
	{
		if (other.GetComponent<DragCard>() != null)
		{
			isTriggerWithOtherObject = true;
		}
	}
	public void OnTriggerExit2D(Collider2D other)
	{

		if (other.GetComponent<DragCard>() != null)
		{
			isTriggerWithOtherObject = false;
		}


	}
	public void checkIfCardEnter(GameObject card)
	{
		if (isTriggerWithOtherObject && card.GetComponent<DragCard>() != null)
		{
			// Clearing the flag means a second call does nothing until a card enters the trigger
			// again.
			isTriggerWithOtherObject = false;
			card.SetActive(false);
			// InformationOfKeyBoad is called on the dropped card's own ATMCardPin, not on
			// pinCodeScript.
			card.GetComponent<ATMCardPin>().InformationOfKeyBoad();
			smallCard.SetActive(true);
			SoundManager.instance.creditCardswipSound(1);
			smallCard.GetComponent<Animation>().Play();
			enterCardText.SetActive(false);
			pinText.SetActive(true);
			enterPinObj.SetActive(true);
			textAnimator.enabled = true;
		}

	}
	public void convertStringToCharArray(string stringForConvert)
	{
		charArrayIdex = 0;
		stringForMatching = stringForConvert.ToCharArray();
	}

	public void enterKeys(string key)
	{
		textAnimator.enabled = false;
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
					// Four matches trigger the prompt whatever the target length. A mismatch
					// leaves charArrayIdex unchanged.
					if (charArrayIdex == 4)
						StartCoroutine(showPressEnter());
				}
				else
				{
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
		yield return new WaitForSeconds(0.1f);
		// The prompt is also forwarded to pinCodeScript.
		pinCodeScript.showPressEnterText();
		pressEnterLabel.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		enterBtn.GetComponent<Button>().enabled = true;
	}

	public void enterPressed()
	{
		SoundManager.instance.buttonsSound(1);

		pressEnterLabel.SetActive(false);
		processingText.SetActive(true);
		enterBtn.GetComponent<Button>().enabled = false;
		StartCoroutine(showBigScreen());

	}

	IEnumerator showBigScreen()
	{
		yield return new WaitForSeconds(0.5f);
		// Passing activeMAchineNumber always satisfies thingToReset's check, so the slot screen is
		// reset before the big machine appears.
		thingToReset(activeMAchineNumber);
		machinesScript.showBigATMmachineAfterPinEnter();

	}

	public void thingToReset(int number)
	{
		if (number == activeMAchineNumber)
		{
			// Hides the parent object and restores the insert-card state. The draggable card shows
			// again, and the PIN text is emptied for the next card.
			transform.parent.gameObject.SetActive(false);
			enterCardText.SetActive(true);
			processingText.SetActive(false);
			pressEnterLabel.SetActive(false);
			atmcard.SetActive(true);

			smallCard.SetActive(false);
			pinText.SetActive(false);
			monitor.GetComponent<Text>().text = string.Empty;
			value = string.Empty;
			enterPinObj.SetActive(false);
			textAnimator.enabled = false;
		}
	}
}
