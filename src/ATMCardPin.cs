/*
 * Makes a random PIN for the card keypad: Random.Range(1000, 6000) gives 1000 to 5999, which is
 * shown on ATMPinCode and passed to CardCatchScript as the sequence to match before the enter-pin
 * label appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ATMCardPin : MonoBehaviour
{
    public Text ATMPinCode;
    public GameObject enterPinLabel;
    public CardCatchScript cardCatchScript;
    public string pin;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InformationOfKeyBoad()
    {
        SoundManager.instance.popUpSound(1.0f);
        displayCustomerATMPin();
        // Runs after displayCustomerATMPin so the matcher receives the newly drawn pin.
        cardCatchScript.convertStringToCharArray (pin);
        showEnterPinLabel();
    }

    public void displayCustomerATMPin()
    {
        pin = UnityEngine.Random.Range(1000, 6000).ToString();
        Debug.Log("pin is " + pin);
        ATMPinCode.text = pin;
    }
    public void showEnterPinLabel()
    {
         enterPinLabel.SetActive(true);
    }
    IEnumerator showPinLabel()
    {
        yield return new WaitForSeconds(1.0f);
        enterPinLabel.SetActive(true);
    }
    public void showPressEnterText()
    {
            enterPinLabel.SetActive (false);
    }
}
