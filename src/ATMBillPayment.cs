/*
 * Runs an ATM bill-payment screen where the player must type the digits of a given bill amount in
 * order and then press enter to pay it from a cash balance kept in PlayerPrefs under
 * "CurrentCash". convertBillStringToCharArray has to run first to load the expected digits.
 * enterKeys checks each typed key against those digits, advancing billArrayIdx, and once all of
 * them match, a coroutine replaces the entry prompt with a press-enter label and enables the enter
 * button. enterPressed then calls cashWithdrawn, which deducts the amount and plays a timed card,
 * thanks and receipt sequence that sets isBillPaid. exitPressed, which waits for isBillPaid, and
 * customerTimesUp both reset the shared fields and the UI for the next customer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ATMBillPayment : MonoBehaviour {
    [Header("Player")]
    public ATMCustomer[] player;
    public int machineNumber;

    [Header("machines")]
    public ATMMachinesManager machines;

    [Header("Labels")]
    public GameObject amountLabel , processingText , pressEnterLabel , smallCard , receipt, enterCashAmountObj, notEnoughAmount;
    
    [Header("assign Buttons")]
    public GameObject crossBtn , enterBtn ,clearBtn;

    public GameObject wrongText;
    public GameObject thanksText;
    public GameObject billCard;
    public GameObject showProcessing;
    /// <summary>
    /// Digits typed so far; they are shown on amountLabel and parsed into amount after each correct
    /// key.
    /// </summary>
    public string value;
    public GameObject doneBtn;
    public char[] stringForMatching;
    /// <summary>
    /// Expected digits of the bill, with billArrayIdx pointing at the next digit to match.
    /// </summary>
    public char[] stringForBillMatching;

    private bool isPinMatching = true;
    /// <summary>
    /// Starts true and every reset in this class sets it back to true, so enterPressed takes the
    /// branch that pays when amountEntered is set.
    /// </summary>
    private bool isEnterPressed = true;
    private bool amountEntered;
    public int charArrayIdex, billArrayIdx, amountArrayIdx;
    private int amount;
    private bool isBillPaid;
    void Start () {

    }

    public void payBill() {
        enterCashAmountObj.SetActive(true);
    }
    
    public void convertStringToCharArray(string stringForConvert)
    {
        charArrayIdex = 0;
        stringForMatching = stringForConvert.ToCharArray();
    }
    /// <summary>
    /// Resets the index so matching restarts at the first character, e.g. "750" becomes '7', '5',
    /// '0' with billArrayIdx 0.
    /// </summary>
    public void convertBillStringToCharArray (string billAmount) {
        billArrayIdx = 0;
        stringForBillMatching = billAmount.ToCharArray ();
    }

    /// <summary>
    /// Each character of key is compared with the next expected digit. A match appends it and
    /// advances the index, while a mismatch plays an error sound and shows wrongText for one second
    /// without advancing. Keys typed after the last digit are ignored because the index check
    /// fails.
    /// </summary>
    public void enterKeys (string key) {
        char[] keyString = key.ToCharArray ();
        for (int i = 0;  i < keyString.Length;  i++) {

            if (billArrayIdx < stringForBillMatching.Length) {
                if (stringForBillMatching[billArrayIdx] == keyString[i]) {
                SoundManager.instance.calculatorTypeSound (1.0f);
                value += keyString[i];
                amountLabel.GetComponent<Text> ().text = value;
                billArrayIdx++;
                // Example with bill "750": after 7 and 5, value is "75" and amount is 75; after 0,
                // amount is 750 and billArrayIdx reaches 3, the array length, which starts
                // showPressEnter.
                amount = int.Parse (value);
                clearBtn.GetComponent<Button> ().enabled = true;

                amountEntered = true;
              if(billArrayIdx == stringForBillMatching.Length) {
                   StartCoroutine (showPressEnter());
              }
            } else {
                SoundManager.instance.wrongPickSound (1.0f);
                wrongText.SetActive (true);
                StartCoroutine (doOffWrongText (1.0f));
            }
        }
        }
    }
    IEnumerator doOffWrongText (float time) {
        yield return new WaitForSeconds (time);
        wrongText.SetActive (false);
    }
    IEnumerator showPressEnter () {
        SoundManager.instance.popUpSound (1.0f);
        yield return new WaitForSeconds (0.1f);
        enterCashAmountObj.SetActive (false);
        pressEnterLabel.SetActive (true);
        yield return new WaitForSeconds (0.1f);
        enterBtn.GetComponent<Button> ().enabled = true;
    }

    public void enterPressed () {
        Debug.Log ("enter pressed successfullyyyy");
        SoundManager.instance.buttonsSound (1.0f);
        // Hides the press-enter label and shows the processing text before choosing a branch.
        StopCoroutine (showPressEnter());
        pressEnterLabel.SetActive (false);
        processingText.SetActive (true);
        if (!isEnterPressed) {
            // Clears the typed digits and reopens the amount prompt after the two-second
            // enterCashAmount delay.
            SoundManager.instance.popUpSound (1.0f);
            value = string.Empty;
            amountLabel.GetComponent<Text> ().text = value;
            StartCoroutine (enterCashAmount ());
            isEnterPressed = true;
        } else {
            // The processing text is hidden again at once, and payment runs only if at least one
            // correct digit was entered. Enter is disabled before paying so a later press does not
            // start a second payment.
            processingText.SetActive (false);
            if (amountEntered) {
                enterBtn.GetComponent<Button> ().enabled = false;
                cashWithdrawn ();
            }
        }
    }
    IEnumerator enterCashAmount () {
        SoundManager.instance.popUpSound (1.0f);
        yield return new WaitForSeconds (2.0f);
        processingText.SetActive (false);
        enterCashAmountObj.SetActive (true);
    }

    /// <summary>
    /// Chooses between two balances. If stored cash is 100 or less, 90000 is added first, e.g. 50
    /// becomes 90050 and a 750 bill leaves 89300. Otherwise the stored value is replaced by the
    /// customer's balanceAmount before deducting, e.g. 1200 minus 750 leaves 450.
    /// </summary>
    public void cashWithdrawn()
    {
        int currentcash = PlayerPrefs.GetInt("CurrentCash", 0);
        if (currentcash <= 100)
        {
            int newCash = PlayerPrefs.GetInt("CurrentCash", 0);
            int addedCash = 90000;
            int total = newCash + addedCash;
            PlayerPrefs.SetInt("CurrentCash", total);

            int cash = PlayerPrefs.GetInt("CurrentCash");

            if (amount <= cash)
            {
                var remainingAmount = cash - amount;
                PlayerPrefs.SetInt("CurrentCash", remainingAmount);

                showProcessing.SetActive(true);
                enterCashAmountObj.SetActive(false);
                StartCoroutine(completeCashWithdraw());
            }
            else
            {
                // On a shortfall it shows notEnoughAmount for one second and clears value and
                // billArrayIdx, so the whole amount must be retyped; amount and amountEntered keep
                // their old values.
                SoundManager.instance.wrongPickSound(1.0f);
                notEnoughAmount.SetActive(true);
                StartCoroutine(setOfffInsufficientText(1.0f));
                value = string.Empty;
                billArrayIdx = 0;
                amountLabel.GetComponent<Text>().text = value;

            }


        }
        else 
        {
            // The comparison below uses balanceAmount directly, which equals cash because cash was
            // just written from it.
            PlayerPrefs.SetInt("CurrentCash", player[machineNumber].balanceAmount);
            int cash = PlayerPrefs.GetInt("CurrentCash");

            if(amount <= player[machineNumber].balanceAmount)
            {
                var remainingAmount = cash - amount;
                PlayerPrefs.SetInt("CurrentCash", remainingAmount);

                showProcessing.SetActive(true);
                enterCashAmountObj.SetActive(false);
                StartCoroutine(completeCashWithdraw());
            }
            else
            {
                SoundManager.instance.wrongPickSound(1.0f);
                notEnoughAmount.SetActive(true);
                StartCoroutine(setOfffInsufficientText(1.0f));
                value = string.Empty;
                billArrayIdx = 0;
                amountLabel.GetComponent<Text>().text = value;

            }
        }
    }
    IEnumerator setOfffInsufficientText (float time) {
        yield return new WaitForSeconds (time );
        notEnoughAmount.SetActive (false);

    }
    /// <summary>
    /// Timing after payment: 7 s of processing, then 1 s, card, 0.6 s, thanks text, 0.7 s, receipt
    /// with isBillPaid set, and 1 s more for the done button. exitPressed can therefore act about
    /// 9.3 s after payment starts.
    /// </summary>
    IEnumerator completeCashWithdraw () {
        
        yield return new WaitForSeconds (7.0f);
        showProcessing.SetActive (false);
        
        yield return new WaitForSeconds (1.0f);
       
        SoundManager.instance.creditCardOutSound (1.0f);
        smallCard.SetActive (true);
        enterCashAmountObj.SetActive (false);
        yield return new WaitForSeconds (0.6f);
        SoundManager.instance.sparklesSound (1.0f);
        thanksText.SetActive (true);
        yield return new WaitForSeconds (0.7f);
        SoundManager.instance.reciptOutSound (1.0f);
        receipt.SetActive (true);
        
        isBillPaid = true;
        yield return new WaitForSeconds (1.0f);
        SoundManager.instance.popUpSound (1.0f);
        doneBtn.SetActive (true);
    }
    /// <summary>
    /// Removes the displayed last character and steps billArrayIdx back, so that digit is
    /// matched again when it is typed.
    /// </summary>
    public void clearPressed () {
        SoundManager.instance.buttonsSound (1.0f);
        // On an empty value nothing is removed and the index stays put, but the label is still
        // refreshed.
        if (!string.IsNullOrEmpty (value)) {
            value = value.Remove (value.Length - 1);
            billArrayIdx--;
        }
        amountLabel.GetComponent<Text> ().text = value;
    }

    /// <summary>
    /// Does nothing until isBillPaid is set. It closes the bill machine and marks entry 2 as done
    /// for this customer, then either reopens the big machine if machines.isButtonEnabled allows it
    /// or calls crossBtnPressed. After that it resets every field and panel for the next payment.
    /// </summary>
    public void exitPressed () {

        if (isBillPaid) {
            SoundManager.instance.buttonsSound (1.0f);
            machines.BillMachine.SetActive (false);
            player[machineNumber].machineBtns[2].GetComponent<Button>().enabled = false;
            SoundManager.instance.tickSound(1.0f);
            player[machineNumber].machineHelpingHands[2].SetActive(false);
            player[machineNumber].machineTicks[2].SetActive(true);
            if ( machines.isButtonEnabled(machineNumber))
                machines.BigMachine[machines.bigMachinenumber].SetActive (true);
            else
                machines.crossBtnPressed(machineNumber);
            SoundManager.instance.popUpSound (1.0f);
            Debug.Log ("exit bill payment machine number" + machines.bigMachinenumber);
            value = string.Empty;
            charArrayIdex = 0;
            isPinMatching = true;
            doneBtn.SetActive (false);
            thanksText.SetActive (false);
            receipt.SetActive (false);
            isBillPaid = false;
            smallCard.SetActive (false);
            amountLabel.GetComponent<Text> ().text = value;
            billArrayIdx = 0;
            isEnterPressed = true;
            billCard.SetActive (true);
            amountLabel.GetComponent<Text> ().text = string.Empty;
            enterBtn.GetComponent<Button> ().enabled = false;
            amountEntered = false;
        }
    }
    /// <summary>
    /// Acts only when atmNumber matches this panel's machineNumber. It hides both machine panels
    /// and resets the same state as exitPressed, without marking any tick.
    /// </summary>
    public void customerTimesUp(int atmNumber)
    {
        if(atmNumber == machineNumber)
        {
            machines.BillMachine.SetActive(false);
            machines.BigMachine[atmNumber].SetActive(false);
            value = string.Empty;
            charArrayIdex = 0;
            isPinMatching = true;
            doneBtn.SetActive(false);
            thanksText.SetActive(false);
            receipt.SetActive(false);
            amountLabel.GetComponent<Text>().text = string.Empty;
            isBillPaid = false;
            smallCard.SetActive(false);
            amountLabel.GetComponent<Text>().text = value;
            billArrayIdx = 0;
            isEnterPressed = true;
            billCard.SetActive(true);
            enterBtn.GetComponent<Button>().enabled = false;
            amountEntered = false;
        }
    }
}
