/*
 * Shows a loading screen with a short note-and-coin animation, then loads the scene given by build
 * index. It also passes an animation request to each Level. The isPressed guard lets only the
 * first LoadingScreen call start a load.
 */
using System.Collections;
using System.Collections.Generic;
using ConsoliGSS.ads;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    [Header("GameObjects")]
    public GameObject loadingScreen;
    public GameObject note;
    public GameObject[] notePositions;
    public GameObject[] coins;
    public int loadingNumber;
    [Header("Scripts")]
    public Level[] level;

    [Header("Other Variables")]
    public float previosValueOfScroll;
    public bool isPressed;
    private void Start()
    {

    }
    public void playAnimationsOfLevel()
    {
        for (int i = 0; i < level.Length; i++)
        {
            level[i].playAnimations();
        }
    }

    public void LoadingScreen(int number)
    {
        // Once isPressed is set, later calls are ignored, so repeated taps start only one load.
        if (isPressed == false)
        {
            isPressed = true;
            loadingScreen.SetActive(true);
            StartCoroutine(startLoading(number));
        }
    }

    /// <summary>
    /// Each pass slides the note for half a second. Passes with loadingNumber 0 to 5 reveal that
    /// coin and restart the coroutine, and the seventh pass loads the scene. Loading therefore
    /// begins after about 3.5 seconds, and coins needs at least six entries.
    /// </summary>
    IEnumerator startLoading(int number)
    {
        SoundManager.instance.currencyNoteSound(1);
        SoundManager.instance.coinsAddSound(1);
        note.transform.position = notePositions[0].transform.position;
        LeanTween.move(note, notePositions[1].transform.position, 0.5f);
        yield return new WaitForSeconds(0.5f);
        if (loadingNumber < 6)
        {
            coins[loadingNumber].SetActive(true);
            loadingNumber++;
            StartCoroutine(startLoading(number));
        }
        else
        {
            ConsoliGSSUtills.logScreen("Banner hide");
            ConsoliGSSUtills.hideBanner();
            Application.LoadLevel(number);
            // Reset so that a later loading sequence starts again from the first coin.
            loadingNumber = 0;
        }
    }
}
