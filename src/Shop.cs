/*
 * The shop screen for in-app purchases and a rewarded video that pays coins. Start subscribes to
 * the rewarded-video completion event, and OnDestroy removes the handler. Start also greys out and
 * disables each button whose PlayerPrefs flag is 1. The purchase buttons pass this object to
 * GSSInAppPurchases.PurchaseItem. PurchaseSuccessful then maps the returned sku to a saved flag
 * and its side effects. Coins live under GameConstants.totalCoins, the same key that Coins uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour , IGSSInAppPurchases{

    //===============================GameObject
    [Header("GameObject")]
    public GameManager gameManager;
    
    public GameObject unlockEverythingButton;
    public GameObject removeAdsButton;
    public GameObject unlockAllLevels;

    //===============================UI Stuff
    [Header("UI Stuff")]
    public Text coinsText;





    // Use this for initialization
    void Start()
    {

        // Removing the handler in OnDestroy stops a destroyed shop from receiving later completion
        // events.
        ConsoliAds.onRewardedVideoAdCompletedEvent += rewardOnRewardedVideo;

        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = totalCoins.ToString();

        // For each purchase, flag 0 (the default when missing) leaves the button white and
        // clickable. Flag 1 turns it gray and disables its Button component.
        if (PlayerPrefs.GetInt(GameConstants.isunlockAll, 0) == 0)
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;
        }

        if (PlayerPrefs.GetInt(GameConstants.isRemoveAds, 0) == 0)
        {
            removeAdsButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
        }

        if (PlayerPrefs.GetInt(GameConstants.isUnlockAllLevel, 0) == 0)
        {
            unlockAllLevels.GetComponent<Image>().color = Color.white;
        }
        else
        {
            unlockAllLevels.GetComponent<Image>().color = Color.gray;
            unlockAllLevels.GetComponent<Button>().enabled = false;
        }

    }

    void OnDestroy()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= rewardOnRewardedVideo;
    }

    public void clickonUnlockAllButton()
    {
        SoundManager.instance.buttonsSound(1);
        ConsoliGSSUtills.logScreen("Unlock Everything button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.unlockEverythingKey, this);
    }
    public void clickonUnlockAllLevelsButton()
    {
        SoundManager.instance.buttonsSound(1);
        ConsoliGSSUtills.logScreen("Unlock all Levels button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.unlockAllLevels, this);
    }
    public void clickOnRemoveAdsButton()
    {
        SoundManager.instance.buttonsSound(1);
        ConsoliGSSUtills.logScreen("Remove Ads button Clicked");
        GSSInAppPurchases.PurchaseItem(GameConstants.removeAdsKey, this);
    }

    public void clickOnGetFreeCoins()
    {
        // The completion event is static and not tied to this request. This shared marker is what
        // lets rewardOnRewardedVideo recognise a video started from the shop.
        GameConstants.checkForWatchVideo = "ShopCheck";

        SoundManager.instance.buttonsSound(1);
        ConsoliGSSUtills.logScreen("Watch Video button Clicked");
        Debug.Log("Reward Given after watch Video");
        ConsoliGSSUtills.showRewardedVideo();

    }
    public void rewardOnRewardedVideo()
    {
        Debug.Log("rewardOnRewardedVideo reward Given ");

        // The reward is paid only when the marker still holds "ShopCheck".
        if (GameConstants.checkForWatchVideo == "ShopCheck")
        {
            int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            // The reward is a fixed 20 coins, so a saved 130 becomes 150. The text is set directly
            // without the counting animation.
            totalCoins += 20;
            coinsText.text = totalCoins.ToString();
            SoundManager.instance.coinsCountSound(1f);
            PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
            Debug.Log("Reward Given " + totalCoins);
        }
    }
    public void addCoins(int coins)
    {
        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        totalCoins += coins;
        // The new total is saved before the animation, so the stored value is right even if the
        // coroutine is interrupted.
        PlayerPrefs.SetInt(GameConstants.totalCoins, totalCoins);
        StartCoroutine(countCoins(totalCoins));
    }
    public void showCoins()
    {
        int totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        coinsText.text = totalCoins.ToString();
    }

    /// <summary>
    /// For about two seconds, in 0.1 s ticks, the label shows random values from 0 up to one below
    /// the total. It then settles on the real total.
    /// </summary>
    IEnumerator countCoins(int coins)
    {
        var time = 2f;
        while(true)
        {
            var randomCoins = Random.Range(0, coins);
            coinsText.text = randomCoins.ToString();
            SoundManager.instance.coinsCountSound(1f);
            time -= .1f;
            yield return new WaitForSeconds(.1f);
            if(time <= 0)
            {
                break;
            }
        }
        coinsText.text = coins.ToString();
    }

    #region implemented methods
    public void PurchaseSuccessful(string sku)
    {
        if (sku.Equals(GameConstants.unlockEverythingKey))
        {
            PlayerPrefs.SetInt(GameConstants.isunlockAll, 1);
            ConsoliGSSUtills.logScreen("Everything Unlocked");
            unlockEverythingButton.GetComponent<Image>().color = Color.gray;
            unlockEverythingButton.GetComponent<Button>().enabled = false;

            // The null check lets a successful purchase complete when no GameManager is assigned.
            // The flag is already saved either way.
            if (gameManager != null)
            {
                gameManager.unlockAllItems();
            }

        }
        else if (sku.Equals(GameConstants.removeAdsKey))
        {
            PlayerPrefs.SetInt(GameConstants.isRemoveAds, 1);
            removeAdsButton.GetComponent<Image>().color = Color.gray;
            removeAdsButton.GetComponent<Button>().enabled = false;
            ConsoliGSSUtills.logScreen("Ads Removed");
            // The flag is saved first, then the ad library is told to stop showing ads.
            ConsoliGSSUtills.removeAds();
            
        }
        else if (sku.Equals(GameConstants.unlockAllLevels))
        {
            PlayerPrefs.SetInt(GameConstants.isUnlockAllLevel, 1);
            ConsoliGSSUtills.logScreen("All Levels are unlocked");
            unlockAllLevels.GetComponent<Image>().color = Color.gray;
            unlockAllLevels.GetComponent<Button>().enabled = false;
            // This writes 1 under the keys formed by appending 1 to 41 to
            // GameConstants.levelNumber.
            for (int i = 1; i <= 41; i++)
            {
                PlayerPrefs.SetInt(GameConstants.levelNumber + i, 1);
            }
        }
    }

    /// <summary>
    /// Required by IGSSInAppPurchases. A cancelled purchase changes nothing.
    /// </summary>
    public void PurchaseCanceled(string sku)
    {

    }
    #endregion
}
