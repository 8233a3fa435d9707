using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 0: the sound manager, the main menu with its dialogues, and the level map.</summary>
public static class MenuScene
{
    public static void Build()
    {
        SoundManagerObject();
        MainCamera();
        GameObject canvas = Obj("Canvas");

        GameObject menuObject = Obj("MainMenu", canvas);
        MainMenu menu = Add<MainMenu>(menuObject);
        GameObject levelMap = Obj("LevelSelection", canvas, active: false);
        LevelManager levelManager = Add<LevelManager>(levelMap);

        menu.levelSelection = levelMap;
        menu.playButton = Btn("Play", menuObject, menu.clickOnPlayButton, 0, -600).gameObject;
        menu.playButton.GetComponent<Button>().enabled = false;
        menu.playButtonPosition = Obj("PlayButtonPosition", menuObject, 0, -100);
        menu.settingsButtons = Btn("Settings", menuObject, menu.clickOnSettingsButton, 400, 300).gameObject;
        menu.sound = Btn("Sound", menu.settingsButtons, menu.clickOnToggleSound, active: false).GetComponent<Image>();
        menu.music = Btn("Music", menu.settingsButtons, menu.clickOnToggleMusic, active: false).GetComponent<Image>();
        menu.soundImages = Arts("SoundOn", "SoundOff");
        menu.musicImages = Arts("MusicOn", "MusicOff");
        menu.dialoguePositions = new[] { Obj("DialogueOnScreen", canvas), Obj("DialogueOffScreen", canvas, 0, 1200) };

        GameObject about = Dialogue("About", canvas);
        Btn("Link", about, () => menu.clickOnLinkButtons("https://example.com/more-games"));
        Btn("CloseAbout", about, () => menu.clickOnCrossOfDialogues(about), 300, 200);

        GameObject shopDialogue = Dialogue("Shop", canvas);
        menu.shopDialogue = shopDialogue;
        Shop shop = Add<Shop>(shopDialogue);
        shop.coinsText = Label("ShopCoins", shopDialogue, "0", 0, 200);
        shop.unlockEverythingButton = Btn("UnlockEverything", shopDialogue, shop.clickonUnlockAllButton, 0, 100).gameObject;
        shop.unlockAllLevels = Btn("UnlockAllLevels", shopDialogue, shop.clickonUnlockAllLevelsButton, 0, 0).gameObject;
        shop.removeAdsButton = Btn("RemoveAds", shopDialogue, shop.clickOnRemoveAdsButton, 0, -100).gameObject;
        Btn("FreeCoins", shopDialogue, shop.clickOnGetFreeCoins, 0, -200);
        Btn("CloseShop", shopDialogue, () => menu.clickOnCrossOfDialogues(shopDialogue), 300, 200);

        Btn("About", menu.settingsButtons, () => menu.clickOnAboutUsOrShop(about), active: false);
        Btn("ShopButton", menu.settingsButtons, () => menu.clickOnAboutUsOrShop(shopDialogue), active: false);
        menu.buttonsPosition = new GameObject[4];
        for (int i = 0; i < 4; i++) menu.buttonsPosition[i] = Obj("SettingsPosition" + (i + 1), menuObject, 400, 200 - 100 * i);

        menu.exitDialogue = Dialogue("Exit", canvas);
        Label("ExitQuestion", menu.exitDialogue, "Do you want to quit?");
        Btn("PlayOn", menu.exitDialogue, menu.clickOnPlayOn, -100, -100);
        Btn("Quit", menu.exitDialogue, menu.clickOnQuitButton, 100, -100);

        levelManager.loadingScreen = Obj("LoadingScreen", canvas, active: false);
        levelManager.note = Img("Note", levelManager.loadingScreen).gameObject;
        levelManager.notePositions = new[] { Obj("NoteStart", levelManager.loadingScreen, -300), Obj("NoteEnd", levelManager.loadingScreen, 300) };
        levelManager.coins = new GameObject[6];
        for (int i = 0; i < 6; i++) levelManager.coins[i] = Img("LoadingCoin" + (i + 1), levelManager.loadingScreen, -250 + 100 * i, -100, false).gameObject;
        levelManager.level = new[]
        {
            Stone(levelManager, 1, 1, 0, false),
            Stone(levelManager, 2, 2, 1, false),
            Stone(levelManager, 3, 3, 2, false),
            Stone(levelManager, 4, 4, 0, true),
        };
        Btn("Home", levelMap, menu.clickOnHomeButton, -400, 300);
    }

    /// <summary>A dialogue off screen inside its hidden panel, as MainMenu slides them.</summary>
    static GameObject Dialogue(string name, GameObject canvas) =>
        Img(name + "Dialogue", Obj(name + "Panel", canvas, active: false), 0, 1200).gameObject;

    /// <summary>A level stone; the ATM level has four customers, three to serve, in 120 s.</summary>
    static Level Stone(LevelManager levelManager, int number, int customers, int order, bool atm)
    {
        Button button = Btn("Level" + number, levelManager.gameObject, null, -300 + 200 * (number - 1));
        button.enabled = false;
        Level level = Add<Level>(button.gameObject);
        level.levelManager = levelManager;
        level.levelNumber = number;
        level.totalCustomers = customers;
        level.numberOfDataToGP = order;
        level.isATMScen = atm;
        if (atm)
        {
            level.targetCustomer = 3;
            level.levelTime = 120;
            level.timeOfCustomer = 60;
        }
        level.text = Label("Number" + number, button.gameObject).gameObject;
        Add<Outline>(level.text);
        level.starParent = Obj("Stars" + number, button.gameObject, 0, -60);
        level.starsImage = new Image[3];
        for (int i = 0; i < 3; i++) level.starsImage[i] = Img("Level" + number + "Star" + (i + 1), level.starParent, -40 + 40 * i);
        level.star = Art("Star");
        level.completeLevelStone = Art("CompleteLevelStone");
        level.unlockLevelStone = Art("UnlockLevelStone");
        return level;
    }

    /// <summary>The sound manager with both sources and a blank clip in every clip and clip array.</summary>
    static void SoundManagerObject()
    {
        GameObject o = Obj("SoundManager");
        SoundManager sound = Add<SoundManager>(o);
        sound.soundAudioSource = Add<AudioSource>(Obj("SoundSource", o));
        sound.musicAudioSource = Add<AudioSource>(Obj("MusicSource", o));
        foreach (FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, Clip(field.Name));
            else if (field.FieldType == typeof(AudioClip[])) field.SetValue(sound, Clips(field.Name));
        }
    }
}
