/*
 * Tracks the coins earned in the current session and a coin total that is saved in PlayerPrefs.
 * addCoins and subtractCoins each reload the saved total before they change it, so the stored
 * value is what counts, not the field. The label shows only the session count. Adding coins also
 * plays sounds, an icon animation and a particle burst, and a coroutine hides the particles two
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {

    //===============================Managers
    [Header("Managers")]
    public CashUIManager uiManager;


    //===============================UI Stuff
    [Header("UI Stuff")]
    public Text coinsText;
    public GameObject coinImage;
    public GameObject coinsParticles;

    [Header("Variables")]
    public int earnedCoins;
    public int totalCoins;


    void Start()
    {
        coinsText.text = earnedCoins.ToString();
        // The field is filled for inspection only, because both mutators read the saved value
        // again before they use it.
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
    }
    public void addCoins(int coins)
    {
        earnedCoins += coins;
        SoundManager.instance.coinsAddSound(1f);
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalCoins += coins;
        coinImage.GetComponent<Animation>().Play();
        coinsParticles.SetActive(true);
        // Each call starts its own two-second timer, so the timer started by the earliest of
        // several close calls hides the particles first.
        StartCoroutine(setDisAbleCoinsPArticles());
        coinsText.text = earnedCoins.ToString();
        SoundManager.instance.sparklesSound(1);
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
    }
    public void subtractCoins(int coins)
    {
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        // The session count drops only while it is at least 10, but the saved total always drops.
        // For example, with 5 earned, subtract 3 leaves the label at 5 and the saved total 3
        // lower.
        if (earnedCoins >= 10)
        {
            earnedCoins -= coins;
            coinsText.text = earnedCoins.ToString();
        }
        totalCoins -= coins;
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);

    }

    void Update()
    {

    }
    public int getEarnedCoins()
    {
        return earnedCoins;
    }
    IEnumerator setDisAbleCoinsPArticles()
    {
        yield return new WaitForSeconds(2);
        coinsParticles.SetActive(false);
    }

}
