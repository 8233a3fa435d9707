/*
 * Checks how the bank level refuses wrong input, how it keeps the note count per customer, how
 * stars are rated against coins, and when the rating dialogue appears. Each test seeds saved ints
 * with Level, taps Play, seats everyone with Lobby, then works the counter. The BankGame helpers
 * read the screen for it: Asked reads the customer's menu, Answer reads the form, and BoardNotes
 * reads the notes board. Until polls in 0.1 s steps, so every wait has an upper bound.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules of the bank level, related cases grouped, played through the host.</summary>
public class BankRuleTests : BankGame
{
    [Fact]
    public void WrongButtonKeyAndNotesAreRefused()
    {
        Level(3);
        Play("tap Play");
        // Level 3 seeds 4 customers, and the first asks only for a deposit, so tapping Balance is
        // a wrong button.
        Assert.Equal(new[] { "Deposit" }, Asked());
        string c = Customer();
        Play("tap Balance", "wait 1.1");
        // The 1.1 s wait matches the delay Ticket() allows before a ticket can be dragged, so no
        // tick and no ticket means the tap was refused.
        Assert.False(Visible(c + "/Ticks/Tick1"));
        Assert.False(Visible("Ticket"));
        Lobby(4);

        Assert.Equal("CashDeposit", Drop());
        c = Customer();
        // The wrong key is '9' unless the answer starts with '9', then '1'; for an answer of
        // "4521" the test taps '9', which must light Wrong and leave Monitor empty.
        char first = Answer()[0];
        Play("tap " + (first == '9' ? '1' : '9'));
        Assert.True(Get<Text>("Wrong").enabled);
        Assert.Equal("", Text("Monitor"));
        Play("wait 0.2", "tap " + first);
        Assert.False(Get<Text>("Wrong").enabled);
        Assert.Equal(first.ToString(), Text("Monitor"));
        Type();
        Until(() => BoardNotes().Length > 0);
        int[] notes = BoardNotes();
        int n = notes.Length;
        // The last note goes into the first slot of a different value; the board must keep all its
        // notes and Done must stay hidden.
        Play($"drag CustomerNote(Clone)#{n} Slot{Notes.First(v => v != notes[n - 1])}", "wait 0.4");
        Assert.Equal(notes, BoardNotes());
        Assert.False(Visible("Done"));
        TakeNotes();
        Assert.True(Visible("Done"));
        Play("tap Done");
        Until(() => Visible("Receipt"));
        Play("wait 1.5", "drag Receipt " + c);

        Until(() => Customer() != c && Customer() != null);
        Assert.Equal("CheckCash", Card());
        Until(() => Visible("BankCash"));
        int owed = Owed();
        // The 100 note is refused: the amount owed is unchanged and the note returns to its stored
        // width and hight size.
        Play("drag Cash100 BankCash", "wait 0.4");
        Assert.Equal(owed, Owed());
        DragCurrency refused = Any("Cash100").GetComponent<DragCurrency>();
        Assert.Equal(new Vector2(refused.width, refused.hight), ((RectTransform)refused.transform).sizeDelta);
        Assert.Empty(BoardNotes());
        GiveChange();
        Assert.Equal(owed, BoardNotes().Sum());
    }

    [Fact]
    public void CustomerTimedOutWhileNotesAreTakenLeavesNoCountForTheNext()
    {
        // Level 2 has 3 customers. One note of the first customer is taken, and then that customer
        // is left to time out, with up to 100 s allowed.
        Level(2);
        Play("tap Play");
        Lobby(3);
        Card();
        string c = Customer();
        Until(() => BoardNotes().Length > 1);
        int n = BoardNotes().Length;
        Play($"drag CustomerNote(Clone)#{n} Slot{BoardNotes()[n - 1]}");
        Until(() => Customer() != c && Customer() != null, 100);
        Card();
        Until(() => BoardNotes().Length > 0);
        // All of the second customer's notes but one are taken, so Done stays hidden; a count
        // carried over from the first customer would show it too early.
        for (; (n = BoardNotes().Length) > 1;) Play($"drag CustomerNote(Clone)#{n} Slot{BoardNotes()[n - 1]}");
        Assert.False(Visible("Done"));
        TakeNotes();
        Assert.True(Visible("Done"));
    }

    [Fact]
    public void StarsRateCoinsAgainstTarget_EqualTwoBelowFails()
    {
        // The first customer is served at once and the second only after their patience falls to
        // half. The test expects 65 coins and 2 saved stars.
        Level(1);
        Play("tap Play");
        Lobby(2);
        Finish(Card());
        string c = null;
        Until(() => (c = Customer()) != null && Patience(c) <= 0.5f, 80);
        Finish(Card());
        Until(() => Visible("LevelComplete"));
        Play("wait 1");
        Assert.Equal("65", Text("CoinsText"));
        Assert.Equal(2, Pref("StarsOfLevel1"));
        Assert.Equal(new[] { "StarGot", "StarGot", "Star3" }, Enumerable.Range(1, 3).Select(i => Get<Image>("Star" + i).sprite.name));

        // On the replay one customer is left to time out, so the level fails at 40 coins and the
        // saved stars stay at 2.
        Play("tap Home", "wait 1");
        Assert.True(Visible("MainMenu"));
        Play("wait 3", "tap Play", "wait 1", "tap Level1", "wait 4", "tap Play");
        Lobby(2);
        Finish(Card());
        Until(() => Visible("LevelFailed"), 200);
        Assert.Equal("40", Text("CoinsText"));
        Assert.Equal(2, Pref("StarsOfLevel1"));
    }

    [Fact]
    public void RatingDialogueEveryThirdEndUntilLike()
    {
        Level(1, "DialogueCounter", 2);
        // A null entry means no dialogue is expected at that level end. With DialogueCounter
        // seeded at 2, the dialogue shows at the first and third ends and never again after Like.
        string[] answers = { "NotNow", null, "Like", null, null };
        for (int i = 0; i < answers.Length; i++)
        {
            if (i == 0) Play("tap Play");
            else Replay();
            Lobby(2);
            Serve();
            Assert.Equal(answers[i] != null, Visible("RateDialogue"));
            if (answers[i] == null) continue;
            Play("wait 0.4");
            // While the dialogue is open, time is stopped and LevelComplete is held back. Only
            // Like sets callRateDialogue to 1.
            Assert.Equal(0, Time.timeScale);
            Assert.False(Visible("LevelComplete"));
            Play("tap " + answers[i], "wait 0.4");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Visible("LevelComplete"));
            Assert.Equal(answers[i] == "Like" ? 1 : 0, Pref("callRateDialogue"));
        }
    }
}
