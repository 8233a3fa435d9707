/*
 * Holds shared string keys and timing values as statics: service names that Customer compares by
 * value, customer name strings, delay lengths, and keys for stored settings, progress, purchases
 * and tutorials.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// Has no initializer, so it is null until some script assigns it.
    /// </summary>
    public static string checkForWatchVideo;

    #region Constant for services
    /// <summary>
    /// Customer stores and compares these exact strings, so changing one changes which services get
    /// ticked. Both utility bill strings count as service code 2.
    /// </summary>
    public static string balanceIquiry = "BalanceInquiry";
    public static string checkCash = "CheckCash";
    public static string utilityBills0 = "UtilityBilsElectricity";
    public static string utilityBills1 = "UtilityBilsGass";
    public static string cashDeposit = "CashDeposit";
    #endregion

    #region Customer Names
    /// <summary>
    /// Despite their field names, these hold uppercase customer name strings.
    /// </summary>
    public static string balanceOfCustomer1 = "HARRY";
    public static string balanceOfCustomer2 = "AMANDA";
    public static string balanceOfCustomer3 = "AINA";
    public static string balanceOfCustomer4 = "PIETER";
    #endregion

    #region Thigns for Delays
    /// <summary>
    /// Plain floats with no unit given here; orderBoxAnimationTime equals the 0.3 used for the
    /// target screen slides in CashUIManager.
    /// </summary>
    public static float orderBoxAnimationTime = .3f;
    public static float thinkingTimeOfCustomer = 2;

    public static float timeForUpdateThings = 0.5f;
    #endregion

    #region SharedPref Constant
    /// <summary>
    /// These keys are readonly and cannot be reassigned at run time, unlike the non-readonly
    /// statics above and the tutorial keys below.
    /// </summary>
    public readonly static string soundStatus = "soundStatus";
    public readonly static string musicStatus = "musicStatus";

    public readonly static string totalCoins = "totalCoins";
    public readonly static string totalScore = "totalScore";

    public readonly static string levelStar = "StarsOfLevel";

    public readonly static string shouldLevelScreenActive = "ShouldLevelScreenActive";

    public readonly static string scrolValueConstant = "ScrolValueConstant";

    public readonly static string levelNumber = "LevelNumber";

    public readonly static string levelNumberItemUnlock = "LevelNumberItemUnlock";

    public readonly static string levelNumberItemUnlockIndex = "LevelNumberItemUnlockIndex";

    public readonly static string selectedLevelNumber = "SelectedLevelNumber";

    public readonly static string timeOfCustomer = "TimeOfCustomer";

    public readonly static string selectedLevelTime = "SelectedLevelTime";

    public readonly static string selectedLevelTargetCustomers = "SelectedLevelTargetCustomers";

    public readonly static string selectedLevelTotalCustomers = "SelectedLevelTotalCustomers";

    public readonly static string numberForGiveDataToGP = "NumberForGiveDataToGP";

    public readonly static string envoinmentEffectNumber = "EnvoinmentEffectNumber";

    public readonly static string unlockEverythingKey = "com.melrovik.kidsgame.bank.cashier.manager.unlockeverything";

    public readonly static string unlockAllLevels = "com.melrovik.kidsgame.bank.cashier.manager.unlockalllevels";

    public readonly static string removeAdsKey = "com.melrovik.kidsgame.bank.cashier.manager.removeads";

    public readonly static string isRemoveAds = "isAdsRemoved";

    public readonly static string isunlockAll = "isunlockAll";

    public readonly static string isUnlockAllLevel = "isunlockAllLevel";

    public readonly static string dialogueCounter = "DialogueCounter";

    public readonly static string adsCounter = "AdsCounter";

    public readonly static string isCoinsGivenToUser = "IsCoinsGivenToUser"; 

    public readonly static string isLimmmitedOfferDialogueShown = "IsLimmmitedOfferDialogueShown";
    
    /// <summary>
    /// One tutorial key for each level from 1 to 6, each value naming its own level.
    /// </summary>
    public static string level1Turial = "Level1Tutorial";
    public static string level2Turial = "Level2Tutorial";
    public static string level3Turial = "Level3Tutorial";
    public static string level4Turial = "Level4Tutorial";
    public static string level5Turial = "Level5Tutorial";
    public static string level6Turial = "Level6Tutorial";
    #endregion
}
