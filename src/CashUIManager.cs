/*
 * Drives the shared HUD for two game modes, one run by GameManager and one by ATMGameManager. It
 * fills the target screen from whichever manager applies, slides it in and out with LeanTween, and
 * starts that manager's game once the slide-out finishes. The other methods pass calls on to the
 * coin counter, the customer counter, the level timer or the managers, so other scripts reach all
 * of them through this one reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashUIManager : MonoBehaviour
{
    #region Variables
    [Header("Managers")]
    public GameManager gameManager;
    public ATMGameManager atmGameManager;

    [Header("Game Objects")]
    public GameObject nextButton;

    public GameObject[] targetScreenPositions;
    public GameObject targetScreen;

    public GameObject[] powerUpButtons;

    [Header("Other Scripts")]
    public Coins coins;
    public CustomerUI customerUI;

    public Text levelNumber, targetCoins, targetCustomes, totalCustomer, timeText;


    public Timer timer;
    #endregion

    #region Functions
    //for enable power up buttons
    public void enablePowerUpButtons()
    {
        // Only the Button component is switched on; nothing in this class switches it off again.
        for (int i = 0; i < powerUpButtons.Length; i++)
        {
            powerUpButtons[i].GetComponent<Button>().enabled = true;
        }
    }

    //function for enable Next Button, so can move cashier counter
    public void enableNextButton()
    {
        nextButton.SetActive(true);
    }

    public void clickOnNextButton()
    {
        gameManager.enableCashierModule();
    }

    //disable next button
    public void disableNextButton()
    {
        nextButton.SetActive(false);
    }

    //add coins when customer served
    public void giveRewardToCustomer(int customerReward)
    {
        coins.addCoins(customerReward);
    }

    //increase currents customers
    public void increaseCustomerNumberInUI(int currentCustomer)
    {
        // The increment changes only the local copy, so the caller's count stays as it was;
        // passing 2 shows 3 in the customer UI.
        currentCustomer++;
        customerUI.updateCustomer(currentCustomer);
    }

    //function for set total number of customers to come
    public void setTotalCustomerInUI(int totalCustomer)
    {
        // Shifts the total up by one, like the current count, so a total of 4 is shown as 5.
        totalCustomer++;
        customerUI.setTotalcustomers(totalCustomer);
    }

    //show start button
    public void showTargetScreenOfAtmGame()
    {
        SoundManager.instance.popDownSound(1);

        // The ATM target screen shows totalCustomersOfLevel unchanged, while the bank target
        // screen adds one to its count.
        totalCustomer.text = atmGameManager.totalCustomersOfLevel.ToString();
        targetCustomes.text = atmGameManager.targetCustomers.ToString();
        timeText.text = atmGameManager.totalLevelTime.ToString();
        levelNumber.text = "Level No. " + atmGameManager.levelNumber.ToString();
        targetScreen.transform.parent.gameObject.SetActive(true);
        // Position 0 is the on-screen spot, and the slide takes 0.3 seconds.
        LeanTween.move(targetScreen, targetScreenPositions[0].transform.position, 0.3f);
    }

    public void showTargetScreen()
    {
        SoundManager.instance.popDownSound(1);

        targetCoins.text = gameManager.targetCoins.ToString();
        // Adds one to totalCustomers, so a stored 4 is displayed as a target of 5.
        targetCustomes.text = (gameManager.totalCustomers + 1).ToString();
        levelNumber.text = "Level No. " + gameManager.levelNumber.ToString();
        targetScreen.transform.parent.gameObject.SetActive(true);
        LeanTween.move(targetScreen, targetScreenPositions[0].transform.position, 0.3f);
    }

    //call when click on play button
    public void clickOnPlayButton()
    {
        SoundManager.instance.popDownSound(1);
        SoundManager.instance.buttonsSound(1);
        // Slides to position 1, off screen. The parent is hidden and the game started only after
        // the tween completes, so play does not begin while the panel is still moving.
        LeanTween.move(targetScreen, targetScreenPositions[1].transform.position, 0.3f).setOnComplete(() =>
        {
            targetScreen.transform.parent.gameObject.SetActive(false);

            gameManager.startGame();
        });
    }

    public void clickOnPlayButtonOfAtmGame()
    {
        SoundManager.instance.popDownSound(1);
        SoundManager.instance.buttonsSound(1);
        LeanTween.move(targetScreen, targetScreenPositions[1].transform.position, 0.3f).setOnComplete(() =>
        {
            targetScreen.transform.parent.gameObject.SetActive(false);

            atmGameManager.startGame();
        });
    }

    //function for get coin for other scripts
    public int getEarnedCoins()
    {
        return coins.getEarnedCoins();
    }

    //function for run when time over
    public void timeOverDoGameComplete()
    {
        atmGameManager.timeOverDoGameComplete();
    }

    //function for stop Timer of level
    public void stopTime()
    {
        timer.stopTime();
    }

    //function for start Timer of level
    public void setTimeOfLevel(int totalLevelTime)
    {
        // totalLevelTime goes straight to the timer's runClock with no conversion.
        timer.runClock(totalLevelTime);
    }

    #endregion
}
