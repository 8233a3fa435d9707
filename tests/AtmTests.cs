/*
 * Plays the ATM level through the base test's scripted Play steps and checks what the player would
 * see: visible objects, UI texts, PlayerPrefs values and the customer manager's counters. Each
 * test starts the scene with Level and taps Play on the target screen. It then waits about 6.5 s
 * so the first customers stand at their nodes before acting. The helpers stack up: InsertCard
 * covers tapping a machine, the card and the PIN, OpenOrder adds Enter and the order button, and
 * Serve completes the shown order up to Done. Played checks everything one Done tap must change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The ATM level (scene 1) played through the host: its jobs and the rules they rest on.</summary>
public class AtmTests : GameTest
{
    /// <summary>
    /// The index in this array is the order number used throughout: 0 is a balance check, 1 a
    /// withdrawal, 2 a bill. OrderAt returns it, machineTicks is indexed by it, and Serve treats
    /// any order above 0 as needing an amount.
    /// </summary>
    static readonly string[] Orders = { "CheckBalance", "CashWithdraw", "PayBill" };

    /// <summary>Loads the ATM level as its level stone would save it; the seed fixes the customers' orders.</summary>
    void Level(int total, int target, int time = 180, int patience = 60, int seed = 1, params object[] prefs)
    {
        // Extra prefs are appended after the fixed key/value pairs. With a saved level number of
        // 3, the tests expect the screen to read "Level No. 4" and stars to be stored under
        // levelStar + 4.
        StartScene(1, new object[] { "SelectedLevelNumber", 3, "SelectedLevelTotalCustomers", total, "SelectedLevelTargetCustomers", target,
            "SelectedLevelTime", time, "TimeOfCustomer", patience }.Concat(prefs).ToArray());
        // Seeding after the scene starts fixes which order each customer brings. With seed 1 the
        // tests rely on machine 1 wanting PayBill, machine 2 CheckBalance and machine 3
        // CashWithdraw; seed 5 gives machine 3 a balance check.
        Random.InitState(seed);
        Play("wait 0.5");
    }

    static string Text(string name) => Get<Text>(name).text;

    /// <summary>
    /// The coin total lives in PlayerPrefs, so it is read before and after an action and compared,
    /// not checked against a fixed value.
    /// </summary>
    static int Coins => PlayerPrefs.GetInt(GameConstants.totalCoins);

    /// <summary>The order that the customer at this machine shows.</summary>
    static int OrderAt(int machine) => Enumerable.Range(0, 3).Single(k => Visible($"Bubble{machine}/Wants{Orders[k]}"));

    /// <summary>Taps the machine, drops the card into the slot and types the customer's PIN.</summary>
    void InsertCard(int machine)
    {
        Play($"tap ATM{machine}", "drag Card CardSlot");
        // The PIN is read from the screen only after the card is dropped, since the tests expect
        // the Pin text to appear then. The short wait lets the last digit register before Enter.
        Play("type " + Text("Pin"), "wait 0.3");
    }

    void OpenOrder(int machine, int order)
    {
        InsertCard(machine);
        // The 0.6 s wait gives the big machine time to open before its order button is tapped.
        Play("tap Enter", "wait 0.6", "tap " + Orders[order]);
    }

    /// <summary>Types the amount of the card beside the keypad.</summary>
    void TypeDue() => Play("type " + Text("DueAmount").Substring(2), "wait 0.3");

    /// <summary>Serves the order of the customer at this machine up to its Done button.</summary>
    void Serve(int machine)
    {
        int order = OrderAt(machine);
        OpenOrder(machine, order);
        // Only withdrawals and bills ask for an amount; a balance check goes straight to
        // processing.
        if (order > 0) TypeDue();
        // The 11 s wait is longer than the slowest processing checked here, a bill that needs
        // about 10.5 s after Enter, so Done is visible when tapped.
        Play("tap Enter", "wait 11", "tap Done");
    }

    [Fact]
    public void TargetScreenThenPlayStartsClockAndCustomers()
    {
        Level(4, 3, 180);
        Assert.Equal(new[] { "Level No. 4", "4", "3", "180" }, new[] { "LevelNumber", "TotalCustomers", "TargetCustomers", "LevelTime" }.Select(Text));
        Assert.False(Visible("Customer1"));
        Play("tap Play", "wait 1.5");
        Assert.False(Visible("TargetScreen"));
        // One and a half seconds after Play, the 180 s clock already reads 179.
        Assert.Equal("179", Text("Clock"));
        Play("wait 5");
        // There are three machines and nodes, so only three of the four customers are sent at
        // first, as the counter check below confirms.
        for (int n = 1; n <= 3; n++)
        {
            Assert.Equal(Find("Node" + n).transform.position, Find("Customer" + n).transform.position);
            Assert.True(Get<Button>("ATM" + n).enabled);
            Assert.Single(Orders, o => Visible($"Bubble{n}/Wants{o}"));
        }
        Assert.Equal(3, Get<ATMCustomerManager>("ATMCustomerManager").sentCustomers);
    }

    [Fact]
    public void CardAndPinOpenTheBigMachineWithTheOrder()
    {
        Level(3, 2);
        Play("tap Play", "wait 6.5", "tap ATM2");
        Assert.True(Visible("InsertCard"));
        Assert.False(Visible("PinPad"));
        Play("drag Card CardSlot");
        Assert.False(Visible("Card"));
        string pin = Text("Pin");
        // A PIN is four digits whose first digit is 1 to 5.
        Assert.Matches("^[1-5][0-9]{3}$", pin);
        Play("type " + pin);
        Assert.Equal(pin, Text("PinMonitor"));
        Play("wait 0.3", "tap Enter", "wait 0.6");
        Assert.False(Visible("CardScreen"));
        Assert.True(Visible("BigATM2"));
        Assert.False(Visible("ATM2/Welcome"));
        int order = OrderAt(2);
        for (int k = 0; k < 3; k++)
        {
            // Only the button for the customer's own order is enabled, and only its hint hand is
            // shown.
            Assert.Equal(k == order, Get<Button>("BigATM2/Menu/Orders/" + Orders[k]).enabled);
            Assert.Equal(k == order, Visible(Orders[k] + "Hand"));
        }
    }

    [Fact]
    public void BalanceCheckShowsBalanceThenDoneTicksAndCustomerPays()
    {
        Level(4, 2);
        Play("tap Play", "wait 6.5");
        Assert.Equal(0, OrderAt(2));
        OpenOrder(2, 0);
        Assert.True(Visible("BalanceProcessing"));
        // At 4.9 s the balance box is still hidden; by 6.9 s it shows the balance of 1500.
        Play("wait 4.9");
        Assert.False(Visible("BalanceBox"));
        Play("wait 2");
        Assert.Equal("1500", Text("Balance"));
        Assert.True(Visible("Receipt") && Visible("CardOut"));
        Played(2, Get<ATMCustomer>("Customer2"), 0);
    }

    /// <summary>Done: the order is ticked, the customer walks out paying 10 coins, and the next customer comes to that machine.</summary>
    void Played(int n, ATMCustomer customer, int order)
    {
        int coins = Coins;
        Play("tap Done");
        Assert.False(Visible("Done"));
        Assert.True(customer.machineTicks[order].activeSelf);
        Assert.False(Visible("Bubble" + n));
        // Each served customer adds exactly 10 coins to the total.
        Assert.Equal(coins + 10, Coins);
        // The level's own coin count reads 10 because every caller passes the first customer
        // served in its level.
        Assert.Equal("10", Text("CoinCount"));
        Play("wait 6.1");
        Assert.Equal(1, Get<ATMCustomerManager>("ATMCustomerManager").servedCustomers);
        // With a total of 4, serving one customer frees a machine for the fourth customer, so the
        // sent count goes from 3 to 4.
        Assert.Equal(4, Get<ATMCustomerManager>("ATMCustomerManager").sentCustomers);
        Play("wait 4");
        // The same ATMCustomer object is expected back at the node, so the next customer reuses
        // it.
        Assert.Equal(Find("Node" + n).transform.position, customer.transform.position);
    }

    [Fact]
    public void CashWithdrawTakesTheAmountFromTheBalance()
    {
        Level(4, 2);
        Play("tap Play", "wait 6.5");
        Assert.Equal(1, OrderAt(3));
        OpenOrder(3, 1);
        Assert.True(Visible("EnterAmount"));
        int due = int.Parse(Text("DueAmount").Substring(2));
        TypeDue();
        Assert.Equal(due.ToString(), Text("Amount"));
        Play("tap Enter", "wait 5.2");
        Assert.True(Visible("Thanks") && Visible("CashOut") && Visible("Receipt"));
        // The withdrawal is expected to lower CurrentCash from 50000 by exactly the typed amount.
        Assert.Equal(50000 - due, PlayerPrefs.GetInt("CurrentCash"));
        Played(3, Get<ATMCustomer>("Customer3"), 1);
    }

    [Fact]
    public void BillPaymentPaysTheBill()
    {
        Level(4, 2);
        Play("tap Play", "wait 6.5");
        Assert.Equal(2, OrderAt(1));
        OpenOrder(1, 2);
        string due = Text("DueAmount").Substring(2);
        // Typing two digits, clearing one and then typing from the second digit on ends with the
        // full amount, which shows that Clear removes only the last digit.
        Play("type " + due.Substring(0, 2), "tap Clear", "type " + due.Substring(1), "wait 0.3");
        Assert.Equal(due, Text("Amount"));
        // A second Enter must not start a second payment; processing shows, but Done stays hidden
        // until it finishes.
        Play("tap Enter", "tap Enter", "wait 1");
        Assert.True(Visible("BillProcessing"));
        Assert.False(Visible("Done"));
        Play("wait 9.5");
        Assert.True(Visible("Thanks") && Visible("Receipt"));
        // The bill is expected to lower CurrentCash from 90000 by the amount due.
        Assert.Equal(90000 - int.Parse(due), PlayerPrefs.GetInt("CurrentCash"));
        Played(1, Get<ATMCustomer>("Customer1"), 2);
    }

    [Fact]
    public void TimedOutCustomerPaysNothingScreensResetAndNextComes()
    {
        // A patience of 10 s runs out while machine 1 is left open and machine 2 is left half way,
        // at the PIN screen.
        Level(4, 2, 180, 10);
        Play("tap Play", "wait 6.5");
        int coins = Coins;
        OpenOrder(1, OrderAt(1));
        Play("tap ATM2", "drag Card CardSlot");
        Assert.True(Visible("Pin"));
        Play("wait 9");
        // When patience ends, every open screen, bubble, help hint and patience bar of those
        // customers closes.
        Assert.True(new[] { "BalanceMachine", "CashMachine", "BillMachine", "CardScreen", "BigATM1", "Bubble1", "Bubble2", "Help1", "Patience1" }.All(s => !Visible(s)));
        Play("tap ATM2");
        // Machine 2 is back at its first step with the card ready, and the typed PIN is gone.
        Assert.True(Visible("InsertCard") && Visible("Card"));
        Assert.False(Visible("Pin"));
        Assert.Equal(coins, Coins);
        Assert.Equal("0", Text("CoinCount"));
        Play("wait 3");
        Assert.Equal(0, Get<ATMCustomerManager>("ATMCustomerManager").servedCustomers);
        // No one was served, but the fourth and last customer is still sent. The last check shows
        // only one new customer arrives.
        Assert.Equal(4, Get<ATMCustomerManager>("ATMCustomerManager").sentCustomers);
        Play("wait 6");
        Assert.Equal(Find("Node1").transform.position, Find("Customer1").transform.position);
        Assert.True(Visible("Bubble1") && Visible("Patience1"));
        Assert.False(Visible("Customer2") || Visible("Customer3"));
    }

    [Fact]
    public void ClockRunningOutEndsTheLevelAndSendsCustomersAway()
    {
        Level(3, 1, 10);
        Play("tap Play", "wait 9");
        Assert.True(Visible("Customer1"));
        Assert.False(Visible("LevelFailed"));
        Play("wait 2");
        // A 10 s clock has passed by 11 s: the level fails, the failure dialog moves to the
        // on-screen dialog height and the level gets 0 stars.
        Assert.True(Get<ATMGameManager>("ATMGameManager").isTimeOut);
        Assert.Equal(Find("DialogueOnScreen").transform.position.y, Find("LevelFailed").transform.position.y);
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.levelStar + 4, -1));
        Assert.False(Visible("Bubble1"));
        Play("wait 3.5");
        Assert.False(Visible("Customer1") || Visible("Customer2") || Visible("Customer3"));
        // No replacements are sent after time out, so the count stays at 3.
        Assert.Equal(3, Get<ATMCustomerManager>("ATMCustomerManager").sentCustomers);
    }

    [Fact]
    public void KeypadsTakeOnlyTheExpectedDigits()
    {
        Level(3, 2);
        Play("tap Play", "wait 6.5", "tap ATM3", "drag Card CardSlot");
        string pin = Text("Pin");
        // The chosen digit always differs from the PIN's first digit, so the keypad must reject
        // it.
        char wrong = pin[0] == '1' ? '2' : '1';
        Play("type " + wrong);
        Assert.True(Visible("WrongPin"));
        // A rejected digit is not added to the monitor.
        Assert.Equal("", Text("PinMonitor"));
        Play("wait 0.2", "type " + pin.Substring(0, 3), "wait 0.3");
        Assert.False(Visible("WrongPin"));
        Assert.Equal(pin.Substring(0, 3), Text("PinMonitor"));
        // Play returns text that names rejected steps; Enter is ignored until all four digits are
        // typed.
        Assert.Contains("Enter takes no click", Play("tap Enter"));
        Play("type " + pin[3], "wait 0.3", "tap Enter", "wait 0.6", "tap CashWithdraw");

        string due = Text("DueAmount").Substring(2);
        // As with the PIN, the digit differs from the first digit of the amount due.
        Play("type " + (due[0] == '5' ? '6' : '5'));
        Assert.True(Visible("Wrong"));
        Assert.Equal("", Text("Amount"));
        Play("type " + due.Substring(0, 2), "wait 0.5");
        Assert.Equal(due.Substring(0, 2), Text("Amount"));
        Assert.Contains("Enter takes no click", Play("tap Enter"));
        Play("tap Clear");
        Assert.Equal(due.Substring(0, 1), Text("Amount"));
        // The second Clear is pressed on an empty amount and leaves it empty.
        Play("tap Clear", "tap Clear");
        Assert.Equal("", Text("Amount"));
        TypeDue();
        Assert.Equal(due, Text("Amount"));
        Play("tap Enter", "wait 5.2");
        Assert.Equal(50000 - int.Parse(due), PlayerPrefs.GetInt("CurrentCash"));
    }

    [Fact]
    public void LowBalanceIsToppedUpAndOverdraftRefused()
    {
        Level(3, 2, seed: 5);
        Play("tap Play", "wait 6.5");
        OpenOrder(3, 0);
        Play("wait 7");
        // The balance is expected to read 80060 and to be written back to CurrentCash.
        Assert.Equal("80060", Text("Balance"));
        Assert.Equal(80060, PlayerPrefs.GetInt("CurrentCash"));

        // Level reloads the scene with CurrentCash set to 1000 and the default seed, so machine 3
        // again wants a withdrawal.
        Level(3, 2, prefs: new object[] { "CurrentCash", 1000 });
        Play("tap Play", "wait 6.5");
        OpenOrder(3, 1);
        TypeDue();
        Play("tap Enter");
        // The refused amount is cleared from the screen.
        Assert.True(Visible("NotEnough"));
        Assert.Equal("", Text("Amount"));
        Play("wait 6");
        Assert.False(Visible("NotEnough") || Visible("CashOut") || Visible("Done"));
        // After a refusal, no cash and no Done appear, and the customer keeps waiting with the
        // bubble shown.
        Assert.True(Visible("Bubble3"));
    }

    [Fact]
    public void CustomerLeavesAndPaysOnlyOnceTheOrderIsTicked()
    {
        Level(3, 2);
        Play("tap Play", "wait 6.5");
        int coins = Coins;
        InsertCard(1);
        // Close leaves the customer at the node, still showing the order, and pays nothing.
        Play("tap Enter", "wait 0.6", "tap Close", "wait 4");
        Assert.False(Visible("BigATM1"));
        Assert.True(Visible("Bubble1/WantsPayBill"));
        Assert.Equal(Find("Node1").transform.position, Find("Customer1").transform.position);
        Assert.Equal(coins, Coins);

        OpenOrder(1, 2);
        TypeDue();
        Play("tap Enter", "wait 9");
        // A bill is still processing at 9 s, so Done cannot be tapped yet and no coins are paid.
        Assert.Contains("nothing visible named Done", Play("tap Done"));
        Assert.Equal(coins, Coins);
        Play("wait 2", "tap Done");
        Assert.Equal(coins + 10, Coins);
        Assert.False(Visible("Bubble1"));
        InsertCard(2);
        Play("tap Enter", "wait 0.6", "tap Close", "wait 2.5");
        Assert.False(Visible("Customer1"));
        // Close on machine 2 sends no one away: only the served customer 1 has left.
        Assert.True(Visible("Customer2") && Visible("Bubble2"));
    }

    [Fact]
    public void ServedAgainstTargetFailsOrGivesTwoOrThreeStars()
    {
        Level(1, 1, 180, 10);
        Play("tap Play", "wait 20");
        // With one customer of patience 10 and no service, the level fails by 20 s. The clock has
        // stopped at 162 and still reads 162 two seconds later.
        Assert.Equal("162", Text("Clock"));
        Assert.True(Visible("LevelFailed"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.levelStar + 4, -1));
        Play("wait 2");
        Assert.Equal("162", Text("Clock"));

        foreach (int total in new[] { 1, 2 })
        {
            Level(total, 1);
            Play("tap Play", "wait 6.5");
            for (int n = 1; n <= total; n++) Serve(n);
            Play("wait 7");
            // With a target of 1, serving 1 customer gives 2 stars and serving 2 gives 3, so here
            // the stars equal total + 1.
            Assert.Equal(total + 1, PlayerPrefs.GetInt(GameConstants.levelStar + 4, -1));
            // Star3 keeps the NoStar sprite when the level earns only two stars.
            Assert.Equal(new[] { "Star", "Star", total == 2 ? "Star" : "NoStar" }, new[] { "Star1", "Star2", "Star3" }.Select(s => Get<Image>(s).sprite.name));
            Assert.False(Visible("LevelFailed"));
        }
    }
}
