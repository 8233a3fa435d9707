using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Plays the bank level (scene 2) as a player would: reads the screen, taps, types and drags.</summary>
public abstract class BankGame : GameTest
{
    protected static readonly string[] Names = { "HARRY", "AMANDA", "AINA", "PIETER" };
    protected static readonly string[] Cards = { "BalanceInquiry", "CheckCash", "UtilityBilsElectricity", "UtilityBilsGass", "CashDeposit" };
    static readonly string[] Forms = { "BalanceForm", "Cheque", "ElectricityBill", "GasBill", "DepositSlip" };
    static readonly string[] Icons = { "BalanceInquiryIcon", "CheckCashIcon", "UtilityBillIcon", "CashDepositIcon" };
    static readonly string[] Buttons = { "Balance", "Check", "Bill", "Deposit" };
    protected static readonly int[] Notes = { 100, 50, 20, 10, 5, 2, 1 };

    /// <summary>Bank level n (order n - 1, n + 1 customers) as its level stone saves it, with 400 coins; its target screen up.</summary>
    protected void Level(int n, params object[] prefs)
    {
        StartScene(2, new object[] { "SelectedLevelNumber", n - 1, "SelectedLevelTotalCustomers", n, "NumberForGiveDataToGP", n - 1, "IsCoinsGivenToUser", 1, "totalCoins", 400 }.Concat(prefs).ToArray());
        Play("wait 0.5");
    }

    protected static string Text(string name) => Get<Text>(name)?.text;

    protected static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

    protected static int Amount(string text) => int.Parse(new string(text.Replace(".00", "").Where(char.IsDigit).ToArray()));

    /// <summary>Plays in 0.1 s steps until the condition holds, failing after max seconds.</summary>
    protected void Until(Func<bool> condition, float max = 60)
    {
        for (float t = 0; !condition(); t += 0.1f)
        {
            Assert.True(t < max, "timed out waiting");
            Play("wait 0.1");
        }
    }

    /// <summary>The customer showing a menu (lobby) or a patience bar (counter).</summary>
    protected static string Customer() => Names.FirstOrDefault(n => Visible(n + "/Menu") || Visible(n + "/PatienceBar"));

    /// <summary>The services the customer at the machine asks, as machine button names.</summary>
    protected string[] Asked()
    {
        Until(() => Visible("Hand") && Customer() != null);
        string c = Customer();
        return Enumerable.Range(1, 3).Select(k => Get<Image>(c + "/Menu/Service" + k)).Where(i => i.enabled)
            .Select(i => Buttons[Array.IndexOf(Icons, i.sprite.name)]).ToArray();
    }

    /// <summary>Taps what the customer asks, waits for the ticket and gives it to them.</summary>
    protected void Ticket()
    {
        string[] asked = Asked();
        string c = Customer();
        foreach (string b in asked) Play("tap " + b);
        Until(() => Visible("Ticket"));
        Play("wait 1.1", "drag Ticket " + c);
    }

    /// <summary>Seats every customer of the level and opens the counter.</summary>
    protected void Lobby(int customers)
    {
        for (int i = 0; i < customers; i++) Ticket();
        Until(() => Visible("Next"));
        Play("tap Next");
    }

    /// <summary>What the keyboard asks for, read off the form on screen.</summary>
    protected static string Answer()
    {
        string form = Forms.First(Visible), ask = Text("Command");
        string field = ask.Contains("Account") ? "AccountNo" : ask.Contains("Name") ? "CustomerName" : ask.Contains("Reading") ? "PresentReading" : "Amount";
        string value = Text(form + "/" + field);
        return field == "Amount" ? Amount(value).ToString() : value;
    }

    /// <summary>Waits for the next card and drops it on the computer (or the scanner); returns the card.</summary>
    protected string Drop(string target = "Computer")
    {
        string card = null;
        Until(() => (card = Cards.FirstOrDefault(Visible)) != null);
        Play($"drag {card} {target}");
        return card;
    }

    /// <summary>Types each entry the keyboard asks for, then Enter, until it closes to verify.</summary>
    protected void Type()
    {
        while (Visible("KeyboardScreen")) Play("type " + Answer(), "tap Enter");
    }

    protected string Card()
    {
        string card = Drop();
        Type();
        return card;
    }

    /// <summary>The amount on the form shown (bill total, check or deposit amount).</summary>
    protected static int FormAmount() => Amount(Text(Forms.First(Visible) + "/Amount"));

    /// <summary>Any object of the scene by name, shown or not.</summary>
    protected static GameObject Any(string name) => Engine.AllObjects().First(o => o.name == name);

    protected static float Patience(string customer) => Any(customer).GetComponent<Customer>().patienceBar.fillAmount;

    /// <summary>From a level end: Replay, the level map, the level stone, and Play.</summary>
    protected void Replay(int level = 1)
    {
        Play("tap Replay", "wait 1", "tap Level" + level, "wait 4", "tap Play");
    }

    protected static int Owed() => Amount(Text("CashText"));

    /// <summary>Hands change from the drawer, largest fitting note first, until Done shows.</summary>
    protected void GiveChange()
    {
        while (!Visible("Done")) Play($"drag Cash{Notes.First(v => v <= Owed())} BankCash", "wait 0.4");
    }

    /// <summary>Values of the customer's notes on the board, in order.</summary>
    protected static int[] BoardNotes() => Find("NotesOnBoard") is GameObject board
        ? Engine.All(board).Skip(1).Select(o => Amount(o.GetComponent<Image>().sprite.name)).ToArray() : new int[0];

    /// <summary>Drops the customer's notes, last first (where the hand points), into their slots.</summary>
    protected void TakeNotes()
    {
        for (int n; (n = BoardNotes().Length) > 0;) Play($"drag CustomerNote(Clone)#{n} Slot{BoardNotes()[n - 1]}");
    }

    /// <summary>After verifying: the cash part of the service, then the receipt or bundle to the customer.</summary>
    protected void Finish(string card)
    {
        string c = Customer();
        if (card == "CheckCash")
        {
            Until(() => Visible("Done") || Visible("BankCash"));
            GiveChange();
            Play("tap Done", $"drag Bundle {c}");
            return;
        }
        if (card != "BalanceInquiry")
        {
            Until(() => BoardNotes().Length > 0);
            TakeNotes();
            Play("tap Done");
        }
        Until(() => Visible("Receipt"));
        Play("wait 1.5", $"drag Receipt {c}");
    }

    /// <summary>Serves every service of every customer at the counter until the level ends.</summary>
    protected void Serve()
    {
        while (true)
        {
            Until(() => Cards.Any(Visible) || Visible("LevelComplete") || Visible("LevelFailed") || Visible("RateDialogue"), 200);
            if (!Cards.Any(Visible)) return;
            Finish(Card());
        }
    }
}
