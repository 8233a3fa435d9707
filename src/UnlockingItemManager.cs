/*
 * Runs the coin purchase dialogs for unlockable items and for two power-ups on customer time, and
 * falls back to the shop when coins run short. Each entry point reads the coin total from
 * PlayerPrefs, fills the price text, sets okStatus to 1 (affordable) or 2 (short), and slides a
 * dialog in, freezing time once it arrives. The OK handlers act on okStatus: 1 subtracts itemPrice
 * from the stored total and applies the purchase, 2 opens the shop. Both then slide the dialog out
 * and restore time. Item state lives in PlayerPrefs keys built from each object's name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockingItemManager : MonoBehaviour
{
    [Header("GameManager")]
    public GameManager gameManager;
    [Header("GameObjects")]
    public GameObject[] objectsToUnlock;
    public GameObject unlockItemDialogue;
    public GameObject powerUpDialgue;
    public GameObject[] unlockDialoguePositions;
    public GameObject selectedItemName;
    public GameObject shopDialogue;
    public Animation[] lockButton;
    [Header("UI Stuff")]
    public Text priceText;
    public Text totalPriceText;
    public Text priceTextPowerUp;
    public Text totalPriceTextPowerUp;
    [Header("Other Variables")]
    public int okStatus;
    /// <summary>
    /// Copy of the stored coins taken when a dialog opens; OK subtracts from this copy, not from a
    /// fresh read.
    /// </summary>
    public int totalCoins;
    public int itemPrice;
    /// <summary>
    /// Chooses which power-up the shared OK handler applies: true for refresh, false for stop.
    /// </summary>
    public bool isTimeRefresh;
    /// <summary>
    /// Set once a power-up has been offered; blocks reopening its dialog until refreshPowerUps
    /// clears both flags.
    /// </summary>
    public bool isTimeRefreshGot;
    public bool isTimeStopGot;
    // Use this for initialization
    void Start()
    {
        // Only buttons active when Start runs get the loop; buttons enabled later are not
        // animated.
        for (int i = 0; i < lockButton.Length; i++)
        {
            if (lockButton[i].gameObject.activeSelf)
            {
                StartCoroutine(playAnimationOfLockButton(lockButton[i]));
            }
        }
    }

    IEnumerator playAnimationOfLockButton(Animation lockButn)
    {
        // Integer range, so the wait is 30 to 49 seconds. WaitForSeconds uses scaled time, so the
        // wait stalls while a dialog holds timeScale at 0.
        int randTime = Random.Range(30,50);
        yield return new WaitForSeconds(randTime);
        lockButn.Stop();
        // Stop then Play restarts the clip from the beginning even if it is still running.
        lockButn.Play();
        yield return new WaitForSeconds(10);
        lockButn.Stop();
        // Each cycle starts a fresh coroutine, so the loop runs until this object is deactivated
        // or destroyed.
        StartCoroutine(playAnimationOfLockButton(lockButn));
    }

    public void clickOnStopTimeOfCustomer(int price)
    {
        // The offer happens once until refreshPowerUps resets it, even if the player declines.
        if (!isTimeStopGot)
        {
            isTimeStopGot = true;
            SoundManager.instance.buttonsSound(1f);
            itemPrice = price;
            SoundManager.instance.popDownSound(1f);
            totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            Debug.Log(totalCoins + " are total Coins from unlock item");
            totalPriceTextPowerUp.text = "You have <color=red>" + totalCoins.ToString() + "</color> Coins";
            // Example: 120 coins and price 50 give okStatus 1; price 150 gives okStatus 2 and the
            // shop path.
            if (itemPrice <= totalCoins)
            {
                priceTextPowerUp.text = "You can Stop Time Of Customer by <color=blue>" + price + "</color> coins. Do you want to get this?";
                okStatus = 1;
            }
            else
            {
                priceTextPowerUp.text = "You don't have enough coins, do you want to get coins?";
                okStatus = 2;
            }

            unlockItemDialogue.transform.parent.gameObject.SetActive(true);
            // Marks this as the stop power-up so the shared OK handler calls timeStopOfCustomer.
            isTimeRefresh = false;
            // Time is frozen only after the 0.3 s slide completes, so the dialog finishes moving
            // before gameplay pauses.
            LeanTween.moveY(powerUpDialgue, unlockDialoguePositions[0].transform.position.y, 0.3f).setOnComplete(() =>
            {
                Time.timeScale = 0;
            });
        }
    }

    public void clickOnRefreshTimeOfCustomer(int price)
    {
        if (!isTimeRefreshGot)
        {
            isTimeRefreshGot = true;
            SoundManager.instance.buttonsSound(1f);
            itemPrice = price;
            isTimeRefresh = true;
            SoundManager.instance.popDownSound(1f);
            totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
            totalPriceTextPowerUp.text = "You have <color=red>" + totalCoins.ToString() + "</color> Coins";
            if (itemPrice <= totalCoins)
            {
                priceTextPowerUp.text = "You can Refresh Time of Customer by <color=blue>" + price + "</color> coins. Do you want to get this?";
                okStatus = 1;
            }
            else
            {
                priceTextPowerUp.text = "You don't have enough coins, do you want to get coins?";
                okStatus = 2;
            }

            unlockItemDialogue.transform.parent.gameObject.SetActive(true);
            LeanTween.moveY(powerUpDialgue, unlockDialoguePositions[0].transform.position.y, 0.3f).setOnComplete(() =>
            {
                Time.timeScale = 0;
            });
        }
    }

    public void refreshPowerUps()
    {
        // Lets both power-ups be offered again; okStatus and itemPrice are left as they are.
        isTimeRefreshGot = false;
        isTimeStopGot = false;
    }

    public void clickOnOkButtonPowerUpDialogue()
    {
        if (okStatus == 1)
        {
            // Uses the totalCoins copy from when the dialog opened: with 120 coins and price 50 it
            // stores 70.
            int coins = totalCoins - itemPrice;
            PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
            // Writes the bare number into totalPriceText, the unlock dialog's label, replacing its
            // sentence.
            totalPriceText.text = coins.ToString();
            if (isTimeRefresh)
            {
                gameManager.timeRefreshOfCustomer();
            }
            else
            {
                gameManager.timeStopOfCustomer();
            }
        }
        else if (okStatus == 2)
        {
            showShop();
        }
        // Runs for both statuses; with status 2 the parent stays active when the slide ends.
        popOutPowerUpDialogue();
    }

    public void clickNotNowButtonPowerUpDialogue()
    {
        // Declining counts as status 1 so the pop-out hides the dialog parent; no coins change,
        // since only the OK handlers subtract.
        okStatus = 1;
        popOutPowerUpDialogue();
    }

    public void popInDialogueOfUnlockItem(int priceOfItem)
    {
        itemPrice = priceOfItem;
        SoundManager.instance.popDownSound(1f);
        totalCoins = PlayerPrefs.GetInt(GameConstants.totalCoins, 0);
        Debug.Log(totalCoins + " are total Coins from unlock item");
        totalPriceText.text = "You have <color=red>" + totalCoins.ToString() + "</color> Coins";
        if (itemPrice <= totalCoins)
        {
            priceText.text = "You can unlock this item by <color=blue>" + itemPrice + "</color> coins. Do you want to unlock this Item?";
            okStatus = 1;
        }
        else
        {
            priceText.text = "You don't have enough coins, do you want to get coins?";
            okStatus = 2;
        }

        unlockItemDialogue.transform.parent.gameObject.SetActive(true);
        LeanTween.moveY(unlockItemDialogue, unlockDialoguePositions[0].transform.position.y, 0.3f).setOnComplete(() =>
        {
            Time.timeScale = 0;
        });
    }

    public void clickOnOkButton()
    {
        if (okStatus == 1)
        {

            for (int i = 0; i < objectsToUnlock.Length; i++)
            {
                // Items are matched by GameObject name, so only the first object whose name equals
                // the selected one is unlocked and charged. With no match, nothing is charged.
                if (objectsToUnlock[i].name == selectedItemName.name)
                {
                    objectsToUnlock[i].GetComponent<UnlokingItem>().unlockItem();
                    int coins = totalCoins - itemPrice;
                    PlayerPrefs.SetInt(GameConstants.totalCoins, coins);
                    totalPriceText.text = coins.ToString();
                    break;
                }
            }
        }
        else if (okStatus == 2)
        {
            showShop();
        }
        popOutDialogue();
    }

    public void showShop()
    {
        shopDialogue.GetComponent<Shop>().showCoins();
        shopDialogue.transform.parent.gameObject.SetActive(true);
        // Index 0 of unlockDialoguePositions is the shown position and index 1 the hidden one, for
        // every dialog here.
        LeanTween.move(shopDialogue, unlockDialoguePositions[0].transform.position, 0.3f);
    }
    public void clickOnNotNowButton()
    {
        okStatus = 1;
        popOutDialogue();
    }

    void popOutPowerUpDialogue()
    {
        // Time is restored before the slide starts, undoing the freeze set when the dialog
        // arrived.
        Time.timeScale = 1;
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        LeanTween.moveY(powerUpDialgue, unlockDialoguePositions[1].transform.position.y, 0.3f).setOnComplete(() =>
        {
            if (okStatus == 1)
            {
                powerUpDialgue.transform.parent.gameObject.SetActive(false);
            }
        });
    }

    void popOutDialogue()
    {
        Time.timeScale = 1;
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        LeanTween.moveY(unlockItemDialogue, unlockDialoguePositions[1].transform.position.y, 0.3f).setOnComplete(() =>
        {
            if (okStatus == 1)
            {
                unlockItemDialogue.transform.parent.gameObject.SetActive(false);
            }
        });
    }

    public void unlockItemsWhichAreUnlocked()
    {
        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            // Unlocked wins over available: an object with both keys set is shown as unlocked.
            if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemUnlocked", 0) == 1)
            {
                objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
            }
            else if (PlayerPrefs.GetInt(objectsToUnlock[i].name + "ItemAvailabletoUnlock", 0) == 1)
            {
                // Only objectToUnlock on the item is activated here, not the item object itself.
                objectsToUnlock[i].GetComponent<UnlokingItem>().objectToUnlock.SetActive(true);
            }

        }
    }
    /// <summary>
    /// Marks every listed item as unlocked; this method writes no PlayerPrefs key itself.
    /// </summary>
    public void unlockAllThings()
    {
        for (int i = 0; i < objectsToUnlock.Length; i++)
        {
            objectsToUnlock[i].GetComponent<UnlokingItem>().itemHasBeenUnlocked();
        }
    }
    public void thingAvailableOfLevel(int[] indexesOfThings)
    {
        // Each entry is an index into objectsToUnlock; an index outside that array throws.
        for (int i = 0; i < indexesOfThings.Length; i++)
        {
            // Items flagged to unlock automatically skip the purchase flow entirely.
            if (objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().isUnlockAutometically)
            {
                objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().unlockItem();
            }
            else if (PlayerPrefs.GetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemUnlocked", 0) == 0)
            {
                PlayerPrefs.SetInt(objectsToUnlock[indexesOfThings[i]].name + "ItemAvailabletoUnlock", 1);
                // The tutorial hand appears once across sessions. The flag is saved before
                // pointing, so only the first qualifying item ever reached is pointed at.
                if (PlayerPrefs.GetInt(GameConstants.level6Turial + 1, 0) == 0)
                {
                    PlayerPrefs.SetInt(GameConstants.level6Turial + 1, 1);
                    Tutorial.instance.MoveHandOnPositionAndClick(objectsToUnlock[indexesOfThings[i]].gameObject);
                }
                objectsToUnlock[indexesOfThings[i]].GetComponent<UnlokingItem>().objectToUnlock.SetActive(true);
                // Activated last, so the item appears with its objectToUnlock already active.
                objectsToUnlock[indexesOfThings[i]].SetActive(true);
            }
        }
    }

    public void clickOnCrossButtonOfShop()
    {
        SoundManager.instance.buttonsSound(1f);
        SoundManager.instance.popUpSound(1f);
        LeanTween.moveY(shopDialogue, unlockDialoguePositions[1].transform.position.y, 0.3f).setOnComplete(() =>
        {
            // The parent is hidden only after the slide finishes, so the exit movement stays
            // visible.
            shopDialogue.transform.parent.gameObject.SetActive(false);
        });
    }
    // Update is called once per frame
    void Update()
    {

    }
}
