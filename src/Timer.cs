/*
 * A countdown clock. runClock starts a coroutine that shows the remaining seconds once per second
 * and calls uiManager.timeOverDoGameComplete when it reaches zero. stopTime halts the coroutine
 * only while isTimeRunning is true, so the completion call is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    //===============================Managers
    [Header("Managers")]
    public CashUIManager uiManager;


    //===============================UI Stuff
    [Header("UI Stuff")]
    public Text clockText;

    [Header("Variables")]
    public int time;
    /// <summary>
    /// This holds the handle of the most recent runClock, which stopTime uses.
    /// </summary>
    public Coroutine timeCoroutine;
    public bool isTimeRunning;

    public void runClock(int time)
    {
        timeCoroutine =  StartCoroutine(tikkingClock(time));
    }
    public void stopTime()
    {
        if(isTimeRunning)
        {
            StopCoroutine(timeCoroutine);
        }
        
    }
    IEnumerator tikkingClock(int time)
    {
        isTimeRunning = true;
        while(true)
        {
            clockText.text = time.ToString();
            time--;
            yield return new WaitForSeconds(1);
            // Trace: runClock(3) shows 3, 2 and 1, then ends after the third second. runClock(0)
            // shows 0 and ends after one second.
            if(time <= 0)
            {
                isTimeRunning = false;
                break;
            }
        }
        uiManager.timeOverDoGameComplete();
    }
}
