/*
 * Plays each job of the bank level from start to end and checks the screen text, the sprites and
 * the saved ints. It covers the target screen, lobby tickets, each counter service, the scanner
 * unlock, patience and rewards, power-ups, level end, pause and sound. It also checks three public
 * calls: Coins.subtractCoins, Score.addScore and UnlockingItemManager.thingAvailableOfLevel. Level
 * starts each test with 400 coins, so the saved totalCoins should read 400 plus CoinsText, the
 * coins earned in the level, plus or minus any spending. Balances fixes every customer's balance
 * so that no balance is rolled and the assertions can use exact numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The bank level's jobs and its public calls, played through the host.</summary>
public class BankTests : BankGame
{
    /// <summary>Every customer's saved balance set, so no balance is rolled.</summary>
    static object[] Balances(int balance) => Enumerable.Range(0, 4)
        .SelectMany(i => new object[] { Names[i], balance, "IsBalanceGiveToCustomer" + i, 1 }).ToArray();

    /// <summary>
    /// Balances yields 8 key/value pairs: each name mapped to the balance, and an
    /// IsBalanceGiveToCustomer flag set to 1 for each index from 0 to 3.
    /// </summary>
    [Fact]
    public void TargetScreenFromOrderThenPlayOpensDoor()
    {
        // Only LevelNumber2 is seeded, so the map offers level 2. Its target screen shows 120
        // coins and 3 customers.
        Start("LevelNumber2", 1);
        Play("wait 3", "tap Play", "wait 1", "tap Level2", "wait 4");
        Assert.Equal("Level No. 2", Text("LevelNo"));
        Assert.Equal("120", Text("TargetCoins"));
        Assert.Equal("3", Text("TargetCustomers"));
        Play("tap Play", "wait 0.4");
        Assert.False(Visible("TargetScreen"));
        Assert.DoesNotContain(Names, Visible);
        // No customer is there 0.4 s after Play; one is there after a further second, and the
        // counter reads "1" and " / 3".
        Play("wait 1");
        Assert.Single(Names, Visible);
        Assert.Equal("1", Text("CustomersIn"));
        Assert.Equal(" / 3", Text("CustomersTotal"));
    }

    [Fact]
    public void LobbyTicketsSeatCustomersThenNextOpensCounter()
    {
        Level(2);
        Play("tap Play");
        // The service order expected for level 2; the third customer asks for two services, so two
        // taps are needed.
        var tickets = new[] { new[] { "Bill" }, new[] { "Deposit" }, new[] { "Balance", "Check" } };
        for (int i = 0; i < 3; i++)
        {
            string[] asked = Asked();
            string c = Customer();
            Assert.Equal(tickets[i], asked);
            for (int k = 0; k < asked.Length; k++)
            {
                // Each tap ticks the next box, and the Ticket shows only after every asked service
                // has been tapped.
                Assert.False(Visible("Ticket"));
                Play("tap " + asked[k]);
                Assert.True(Visible(c + "/Ticks/Tick" + (k + 1)));
            }
            Until(() => Visible("Ticket"));
            Play("wait 1.1", "drag Ticket " + c);
            Assert.False(Visible("Ticket"));
            Until(() => !Visible(c + "/Menu"));
            // The first two tickets each let in the next customer, so CustomersIn rises to 2 and
            // then to 3.
            if (i < 2) Until(() => Text("CustomersIn") == (i + 2).ToString());
        }
        Until(() => Visible("Next"));
        Assert.False(Visible("Counter"));
        Play("tap Next");
        Assert.True(Visible("Counter"));
        Assert.False(Visible("Lobby"));
        Until(() => Visible("UtilityBilsElectricity") || Visible("UtilityBilsGass"));
    }

    [Fact]
    public void BalanceInquiryStampedReceiptAndBalanceSaved()
    {
        // With every balance seeded at 1200, the receipt must read exactly "Your Balance is 1200".
        Level(1, Balances(1200));
        Play("tap Play");
        Lobby(2);
        Assert.Equal("BalanceInquiry", Drop());
        string c = Customer();
        Assert.Equal("Please Enter The Account Number", Text("Command"));
        Type();
        Until(() => Visible("Receipt"));
        Assert.Equal("Your Balance is 1200", Text("Verifying"));
        Assert.Equal("BalanceInquiryReceipt", Get<Image>("Receipt").sprite.name);
        // The stamp lands on the receipt by 0.6 s and is back home by 1.5 s.
        Play("wait 0.6");
        Assert.Equal(Find("Receipt").transform.position.ToString(), Find("Stamp").transform.position.ToString());
        Play("wait 0.9");
        Assert.Equal(Find("StampHome").transform.position.ToString(), Find("Stamp").transform.position.ToString());
        Assert.Equal(1200, Pref(c));
        Play("drag Receipt " + c);
        Assert.False(Visible("Receipt"));
        // The balance inquiry pays 40: CoinsText reads 40 and totalCoins reads 440.
        Until(() => Text("CoinsText") == "40");
        Assert.Equal(440, Pref("totalCoins"));
    }

    [Fact]
    public void CheckCashChangeFromDrawerAndBundle_BalanceNeverUnder100()
    {
        // Balances are seeded at 120; the first customer is served with Finish, and the second is
        // expected to bring the check.
        Level(1, Balances(120));
        Play("tap Play");
        Lobby(2);
        Finish(Card());
        string c = Customer();
        Until(() => Customer() != c);
        c = Customer();
        Assert.Equal("CheckCash", Drop());
        int amount = FormAmount();
        Type();
        Until(() => Visible("BankCash"));
        Assert.Equal("Remaining Balance is $" + amount, Text("CashText"));
        GiveChange();
        Assert.Equal(amount, BoardNotes().Sum());
        Play("tap Done");
        // Done closes the cash board and removes every note from NotesOnBoard.
        Assert.False(Visible("CashBoard"));
        Assert.Equal(0, Any("NotesOnBoard").transform.childCount);
        Assert.True(Visible("Bundle"));
        Play("drag Bundle " + c);
        Assert.False(Visible("Bundle"));
        Until(() => Text("CoinsText") == "90");
        // The balance saved after the check is 100, under the 120 the test started with, as the
        // test name's floor of 100 expects.
        Assert.Equal(100, Pref(c));
    }

    [Fact]
    public void BillsAndDepositNotesSortedGreedily()
    {
        // With 3 customers at level 2, the first two services are a utility bill and then a
        // deposit.
        Level(2, Balances(1200));
        Play("tap Play");
        Lobby(3);
        for (int i = 0; i < 2; i++)
        {
            string card = Drop(), c = Customer();
            Assert.StartsWith(i == 0 ? "UtilityBils" : "CashDeposit", card);
            int amount = FormAmount();
            Type();
            Until(() => BoardNotes().Length > 0);
            var greedy = new List<int>();
            // The expected notes are built greedily, largest note first. For 87 the list is 50,
            // 20, 10, 5, 2.
            for (int left = amount; left > 0; left -= greedy.Last()) greedy.Add(Notes.First(v => v <= left));
            Assert.Equal(greedy, BoardNotes());
            Assert.Equal("Cash Counter", Text("CashText"));
            TakeNotes();
            Play("tap Done");
            Until(() => Visible("Receipt"));
            Assert.Equal(card + "Receipt", Get<Image>("Receipt").sprite.name);
            Play("wait 1.5", "drag Receipt " + c);
            // A bill leaves the balance at 1200, while a deposit raises it by the amount.
            Assert.Equal(i == 0 ? 1200 : 1200 + amount, Pref(c));
            Until(() => Customer() != c);
        }
    }

    [Fact]
    public void ScannerUnlockedOnceThenCardScanned_StaysUnlockedAfterReload()
    {
        Level(1, Balances(1200));
        Play("tap Play");
        Lobby(2);
        // The scanner takes no drops until it is unlocked. The unlock dialogue quotes 100 coins
        // and stops time, and OK brings 400 down to 300.
        Assert.False(Any("Scanner").GetComponent<BoxCollider2D>().enabled);
        Play("tap ScannerLock", "wait 0.4");
        Assert.Contains("unlock this item by <color=blue>100</color>", Text("UnlockPrice"));
        Assert.Equal(0, Time.timeScale);
        Play("tap UnlockOK", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(300, Pref("totalCoins"));
        Assert.False(Visible("ScannerLock"));
        Assert.True(Any("Scanner").GetComponent<BoxCollider2D>().enabled);
        Drop("Scanner");
        string c = Customer();
        Until(() => Visible("Verify"));
        Assert.Equal("Name of Customer: " + c, Text("Info1"));
        Assert.Equal("Balance of Customer : 1200", Text("Info3"));
        Play("tap OK");
        Until(() => Visible("Receipt"));
        Play("wait 1.5", "drag Receipt " + c);
        Until(() => Text("CoinsText") == "40");
        // After the 40-coin service, replaying through Pause leaves 340 coins, and the scanner
        // stays unlocked when the scene loads again.
        Play("tap Pause", "wait 0.4", "tap PauseReplay", "wait 1", "tap Level1", "wait 4", "tap Play");
        Assert.Equal(340, Pref("totalCoins"));
        Assert.False(Any("ScannerLock").activeSelf);
        Assert.True(Any("Scanner").GetComponent<BoxCollider2D>().enabled);
        // Asked waits for the Hand and a customer, which shows the lobby runs normally after the
        // reload.
        Asked();
        Assert.True(Visible("Hand"));
    }

    [Fact]
    public void RewardHalvesAtHalfTime_TimedOutCustomerPaysNothingAndToolsClose()
    {
        Level(1);
        Play("tap Play");
        Lobby(2);
        string c = null;
        Until(() => (c = Customer()) != null);
        // Serving after patience has fallen to half pays 20 instead of the 40 paid in full time.
        Until(() => Patience(c) <= 0.5f, 60);
        Finish(Card());
        Until(() => Text("CoinsText") == "20");
        Until(() => Customer() != c && Customer() != null);
        c = Customer();
        Card();
        Until(() => Visible("BankCash"));
        // At most two change notes are handed over, and then the check customer is left to time
        // out.
        for (int i = 0; i < 2 && !Visible("Done"); i++) Play($"drag Cash{Notes.First(v => v <= Owed())} BankCash", "wait 0.4");
        Assert.Equal(2, BoardNotes().Length);
        // The timeout pays nothing and closes the cash board, keyboard and hand; one frame later
        // the notes board is empty.
        Until(() => !Visible(c + "/PatienceBar"), 100);
        Assert.Equal("20", Text("CoinsText"));
        Assert.Equal(420, Pref("totalCoins"));
        Assert.False(Visible("CashBoard"));
        Assert.False(Visible("KeyboardScreen"));
        Assert.False(Visible("Hand"));
        Play("wait 0.1");
        Assert.Equal(0, Any("NotesOnBoard").transform.childCount);
    }

    [Fact]
    public void PowerUpsStopAndRefreshTimeForCoins_TooFewCoinsOpensShop()
    {
        // With 30 coins, RefreshTime is too dear, and its OK opens the shop showing 30.
        Level(1, "totalCoins", 30);
        Play("tap Play");
        Lobby(2);
        string c = null;
        Until(() => (c = Customer()) != null);
        Play("wait 3", "tap RefreshTime", "wait 0.4");
        Assert.Equal("You don't have enough coins, do you want to get coins?", Text("PowerUpPrice"));
        Play("tap PowerUpOK", "wait 0.4");
        Assert.True(Visible("Shop"));
        Assert.Equal("30", Text("ShopCoins"));
        // StopTime is affordable. It holds time at 0 until OK, leaves 0 coins, and freezes
        // patience for the 5 s wait.
        Play("tap ShopClose", "wait 0.4", "tap StopTime", "wait 0.4");
        Assert.False(Visible("Shop"));
        Assert.Equal(0, Time.timeScale);
        Play("tap PowerUpOK");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Pref("totalCoins"));
        float stopped = Patience(c);
        Play("wait 5");
        Assert.Equal(stopped, Patience(c));
        Finish(Card());
        Until(() => Customer() != c && Customer() != null);
        c = Customer();
        Play("wait 3");
        float waited = Patience(c);
        // The test expects a refresh at 0 coins to still raise patience above its waited value.
        Play("tap RefreshTime", "wait 0.4", "tap PowerUpOK");
        Assert.Equal(0, Pref("totalCoins"));
        Assert.True(Patience(c) > waited);
    }

    [Fact]
    public void LevelEndAboveTargetThreeStarsThenWatchAndNext()
    {
        Level(1);
        Play("tap Play");
        Lobby(2);
        // Serve runs until the level ends. Full service earns 3 stars, the Watch video raises 490
        // to 510, and NextLevel saves level 2 as open.
        Serve();
        Assert.True(Visible("LevelComplete"));
        Play("wait 1.5");
        Assert.Equal(3, Pref("StarsOfLevel1"));
        Assert.All(Enumerable.Range(1, 3), i => Assert.Equal("StarGot", Get<Image>("Star" + i).sprite.name));
        Assert.Equal("490", Text("CompleteCoins"));
        Play("tap Watch");
        Assert.Equal("510", Text("CompleteCoins"));
        Assert.Equal(510, Pref("totalCoins"));
        Play("tap NextLevel", "wait 1");
        Assert.Equal(1, Pref("LevelNumber2"));
        Assert.True(Visible("Level2"));
    }

    [Fact]
    public void FailedLevelSkippedAfterVideoUnlocksNextLevel()
    {
        Level(1);
        Play("tap Play");
        Lobby(2);
        // Nobody is served, so the level fails within 200 s; SkipLevel then unlocks the level 2
        // stone.
        Until(() => Visible("LevelFailed"), 200);
        Play("tap SkipLevel", "wait 1");
        Assert.Equal(1, Pref("LevelNumber2"));
        Assert.Equal("UnlockLevelStone", Get<Image>("Level2").sprite.name);
    }

    [Fact]
    public void PauseFreezesResumeReleasesReplayAndHome()
    {
        Level(1);
        Play("tap Play");
        Lobby(2);
        string c = null;
        Until(() => (c = Customer()) != null);
        // Pause holds patience fixed for 5 s, and Resume lets it fall again.
        Play("wait 2", "tap Pause", "wait 0.4");
        float paused = Patience(c);
        Play("wait 5");
        Assert.Equal(paused, Patience(c));
        Play("tap Resume", "wait 3");
        Assert.True(Patience(c) < paused);
        Assert.False(Visible("PauseDialogue"));
        Play("tap Pause", "wait 0.4", "tap PauseReplay", "wait 1");
        Assert.True(Visible("Level1"));
        // PauseHome returns to the main menu with time running again and exactly one SoundManager.
        Play("tap Level1", "wait 4", "tap Pause", "wait 0.4", "tap PauseHome", "wait 1");
        Assert.True(Visible("MainMenu"));
        Assert.False(Visible("Level1"));
        Assert.Equal(1, Time.timeScale);
        Assert.Single(Engine.AllObjects(), o => o.name == "SoundManager");
    }

    [Fact]
    public void InLevelSoundAndMusicToggles()
    {
        Level(1);
        Play("tap Play", "tap Settings", "wait 0.4");
        Assert.Equal("SoundOn", Get<Image>("SoundToggle").sprite.name);
        Assert.True(SoundManager.instance.musicAudioSource.isPlaying);
        // Tapping MusicToggle folds the settings, stops the music and saves musicStatus as 0.
        Play("tap MusicToggle", "wait 0.4");
        Assert.False(Visible("MusicToggle"));
        Assert.False(SoundManager.instance.musicAudioSource.isPlaying);
        Assert.Equal(0, Pref("musicStatus"));
        // Turning sound off also shows both toggles as off, and turning music back on restarts it.
        Play("tap Settings", "wait 0.4", "tap SoundToggle", "wait 0.4", "tap Settings", "wait 0.4");
        Assert.Equal(0, Pref("soundStatus"));
        Assert.Equal("SoundOff", Get<Image>("SoundToggle").sprite.name);
        Assert.Equal("MusicOff", Get<Image>("MusicToggle").sprite.name);
        Play("tap MusicToggle");
        Assert.True(SoundManager.instance.musicAudioSource.isPlaying);
        Assert.Equal(1, Pref("musicStatus"));
    }

    [Fact]
    public void CoinsSubtractCoins()
    {
        Level(1);
        Play("tap Play");
        Lobby(2);
        Finish(Card());
        Until(() => Text("CoinsText") == "40");
        // Spending 30 of the 40 earned leaves CoinsText at 10, and totalCoins falls from 440 to
        // 410.
        Play(() => Get<Coins>("Coins").subtractCoins(30));
        Assert.Equal("10", Text("CoinsText"));
        Assert.Equal(410, Pref("totalCoins"));
    }

    [Fact]
    public void ScoreAddScore()
    {
        // The seeded totalScore of 100 shows at once, and adding 25 both shows 125 and saves 125.
        Level(1, "totalScore", 100);
        Assert.Equal("100", Text("ScoreText"));
        Play(() => Get<Score>("Score").addScore(25));
        Assert.Equal("125", Text("ScoreText"));
        Assert.Equal(125, Pref("totalScore"));
    }

    [Fact]
    public void UnlockingItemManagerThingAvailableOfLevel()
    {
        Level(1);
        // Item index 0 marks the scanner lock as available, moves the Hand onto it and sets
        // Level6Tutorial1.
        Play(() => Get<UnlockingItemManager>("UnlockingItemManager").thingAvailableOfLevel(new[] { 0 }));
        Assert.Equal(1, Pref("ScannerLockItemAvailabletoUnlock"));
        Assert.True(Visible("Hand"));
        Assert.Equal(Any("ScannerLock").transform.position.ToString(), Find("Hand").transform.position.ToString());
        Assert.Equal(1, Pref("Level6Tutorial1"));
    }
}
