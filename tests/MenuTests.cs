/*
 * Drives the main menu scene from fresh saved ints. It checks the first-start coin grant, the
 * slide-in of Play, the settings toggles, the About, Shop and exit dialogues, and the states on
 * the level map. It also checks level selection and loading, shop purchases and free coins. Each
 * test seeds prefs through Start and reads back PlayerPrefs, sprite names and positions. Some
 * tests search the output that Play returns for messages the game prints, such as canceled
 * purchases or a link being opened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Sprite names stand for the toggle, star and stone states compared below.
    /// </summary>
    static string Sprite(Image image) => image.sprite.name;

    [Fact]
    public void FirstStartGrantsCoinsOnceAndSlidesInPlay()
    {
        // The Play button takes no taps until its 1.5 s slide ends at PlayButtonPosition.
        Start("soundStatus", 0);
        Assert.False(Get<Button>("Play").enabled);
        Play("wait 1.5");
        Assert.True(Get<Button>("Play").enabled);
        Assert.Equal(Find("PlayButtonPosition").transform.position, Find("Play").transform.position);
        Assert.Equal(400, PlayerPrefs.GetInt(GameConstants.totalCoins));
        Assert.Equal("SoundOff", Sprite(Script<MainMenu>().sound));
        Assert.Equal("MusicOn", Sprite(Script<MainMenu>().music));

        // Restarting with 50 saved coins keeps 50, so the 400 grant happens only when no total is
        // saved.
        PlayerPrefs.SetInt(GameConstants.totalCoins, 50);
        Play(() => Game.Start(prefsFile, 1));
        Play("wait 1");
        Assert.Equal(50, PlayerPrefs.GetInt(GameConstants.totalCoins));
    }

    [Fact]
    public void SettingsFoldOutAndToggleSoundAndMusic()
    {
        Start();
        Play("tap Settings", "wait 0.5");
        // The Sound button slides to the first settings slot; tapping it saves soundStatus 0 and
        // folds the panel.
        Assert.Equal(Find("SettingsPosition1").transform.position, Find("Sound").transform.position);
        Play("tap Sound", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.soundStatus, 1));
        Assert.Equal("SoundOff", Sprite(Script<MainMenu>().sound));
        Assert.False(Visible("Sound"));

        AudioSource music = SoundManager.instance.musicAudioSource;
        Assert.True(music.isPlaying);
        Play("tap Settings", "wait 0.5", "tap Music", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.musicStatus, 1));
        Assert.Equal("MusicOff", Sprite(Script<MainMenu>().music));
        Assert.False(music.isPlaying);
        Play("tap Settings", "wait 0.5", "tap Music", "wait 0.5");
        Assert.True(music.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.musicStatus, 0));
    }

    [Fact]
    public void AboutAndShopDialoguesOpenAndCloseAndLinksOpen()
    {
        Start();
        Play("tap Settings", "wait 0.5", "tap About", "wait 0.5");
        Assert.Equal(Find("DialogueOnScreen").transform.position, Find("AboutDialogue").transform.position);
        // The link tap is checked through the "Open URL" line the game prints.
        Assert.Contains("Open URL: https://example.com/more-games", Play("tap Link"));
        Play("tap CloseAbout", "wait 0.5");
        Assert.False(Visible("AboutDialogue"));

        Play("tap Settings", "wait 0.5", "tap ShopButton", "wait 0.5");
        Assert.Equal("400", Get<Text>("ShopCoins").text);
        Play("tap CloseShop", "wait 0.5");
        Assert.False(Visible("ShopDialogue"));
    }

    [Fact]
    public void EscapeOpensExitDialoguePlayOnClosesItQuitEnds()
    {
        Start();
        Play("escape", "wait 0.5");
        Assert.Equal(Find("DialogueOnScreen").transform.position, Find("ExitDialogue").transform.position);
        Play("tap PlayOn", "wait 0.5");
        Assert.False(Visible("ExitDialogue"));
        Play("escape", "wait 0.5");
        // A second escape reopens the dialogue, and the test expects Execute to return false for
        // the Quit tap.
        Assert.False(Game.Execute("tap Quit"));
    }

    [Fact]
    public void LevelMapShowsCompletedUnlockedAndLockedLevels()
    {
        // The seeds open level 2 and give level 1 two stars, so level 1's third star shows its
        // empty sprite. Level 3 stays locked, with a gray number and a printed "takes no click"
        // message.
        Start(GameConstants.levelNumber + 2, 1, GameConstants.levelStar + 1, 2);
        Play("wait 1.5", "tap Play");
        Assert.False(Visible("MainMenu"));
        Assert.Equal("CompleteLevelStone", Sprite(Get<Image>("Level1")));
        Assert.Equal(new[] { "Star", "Star", "Level1Star3" }, System.Array.ConvertAll(Script<LevelManager>().level[0].starsImage, Sprite));
        Assert.Equal("UnlockLevelStone", Sprite(Get<Image>("Level2")));
        Assert.Equal(Color.gray, Get<Text>("Number3").color);
        Assert.Contains("Level3 takes no click", Play("tap Level3", "wait 4"));
        Assert.NotNull(Script<MainMenu>());

        Play("tap Home", "wait 1.5");
        Assert.True(Visible("Play"));
        Assert.False(Visible("LevelSelection"));
        // The shop dialogue stays hidden through the first four visits to the map and shows on the
        // fifth.
        for (int i = 2; i <= 5; i++)
        {
            Assert.False(Visible("ShopDialogue"));
            Play("tap Home", "wait 1.5", "tap Play");
        }
        Play("wait 0.5");
        Assert.Equal(Find("DialogueOnScreen").transform.position, Find("ShopDialogue").transform.position);
    }

    [Fact]
    public void LevelSelectSavesItLoadsWithCoinsAndOpensItsScene()
    {
        Start();
        // The second tap on Level1 saves level index 0 with 1 customer. Loading coins appear one
        // after another, and after the loading time GameManager replaces MainMenu.
        Play("wait 1.5", "tap Play", "tap Level1", "wait 1.6", "tap Level1");
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, -1));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.selectedLevelTotalCustomers));
        Assert.True(Visible("LoadingScreen"));
        Assert.True(Visible("LoadingCoin3"));
        Assert.False(Visible("LoadingCoin4"));
        Play("wait 1.5");
        Assert.True(Visible("LoadingCoin6"));
        Play("wait 1");
        Assert.Null(Script<MainMenu>());
        Assert.NotNull(Script<GameManager>());

        // With level 4 open, its stone saves index 3 with a time of 120 and loads the ATM scene.
        Start(GameConstants.levelNumber + 4, 1);
        Play("wait 1.5", "tap Play", "tap Level4", "wait 4");
        Assert.Equal(3, PlayerPrefs.GetInt(GameConstants.selectedLevelNumber, -1));
        Assert.Equal(120, PlayerPrefs.GetInt(GameConstants.selectedLevelTime));
        Assert.NotNull(Script<ATMGameManager>());
    }

    [Fact]
    public void PurchasesAnswerUnpaidAndChangeNothing()
    {
        Start();
        Play("tap Settings", "wait 0.5", "tap ShopButton", "wait 0.5");
        // Each of the three purchases prints "canceled" and sets no flag.
        string output = Play("tap UnlockEverything", "tap UnlockAllLevels", "tap RemoveAds");
        Assert.Equal(3, output.Split("canceled").Length - 1);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isunlockAll));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isUnlockAllLevel));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.isRemoveAds));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.levelNumber + 2));
        Assert.True(Get<Button>("UnlockAllLevels").enabled);

        // A successful all-levels purchase opens level 41 and disables its button.
        Play(() => Script<Shop>().PurchaseSuccessful(GameConstants.unlockAllLevels));
        Assert.Equal(1, PlayerPrefs.GetInt(GameConstants.levelNumber + 41));
        Assert.False(Get<Button>("UnlockAllLevels").enabled);
    }

    [Fact]
    public void FreeCoinsAddTwentyPerFinishedVideo()
    {
        Start();
        // Each finished free-coins video adds 20: 400 becomes 420 and then 440.
        Play("tap Settings", "wait 0.5", "tap ShopButton", "wait 0.5", "tap FreeCoins");
        Assert.Equal("420", Get<Text>("ShopCoins").text);
        Play("tap FreeCoins");
        Assert.Equal(440, PlayerPrefs.GetInt(GameConstants.totalCoins));
    }
}
