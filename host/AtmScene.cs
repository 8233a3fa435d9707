/*
 * Builds the ATM level entirely in code and sets every cross-reference between its components by
 * hand. Build works top to bottom. The managers come first so later objects can point at them,
 * then the hall, the shared card screen and the three service screens. Last come the per-machine
 * big screens and the customers. One index ties each machine to its node, patience fill, big
 * screen arrays and customer, so those objects must be created under the same index. Keys lays out
 * the digit pad used by the PIN pad and by the cash and bill screens.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene 1, the ATM level: three machines in the hall with a customer each, the card screen with
/// its PIN pad, a big screen per machine with its three orders, and the balance, cash withdraw and
/// bill payment screens (each with its script on child 1).
/// </summary>
public static class AtmScene
{
    /// <summary>
    /// Order k names the hand, button, tick and bubble image for that order, and its position
    /// matches the open array in the big-screen loop, so button k opens screen k.
    /// </summary>
    static readonly string[] Orders = { "CheckBalance", "CashWithdraw", "PayBill" };
    /// <summary>
    /// Starting balance for the customer of the same index; customer 2 starts with 60, customer 0
    /// with 2500.
    /// </summary>
    static readonly int[] Balances = { 2500, 1500, 60 };

    public static void Build()
    {
        Camera camera = MainCamera();
        GameObject canvas = Obj("Canvas");
        // Managers are created before anything else so the later sections can assign them as
        // references.
        var game = Add<ATMGameManager>(Obj("ATMGameManager", canvas));
        var customerManager = Add<ATMCustomerManager>(Obj("ATMCustomerManager", canvas));
        var machines = Add<ATMMachinesManager>(Obj("ATMMachinesManager", canvas));
        var ui = Add<CashUIManager>(Obj("CashUIManager", canvas));
        var complete = Add<GameComplete>(Obj("GameComplete", canvas));
        // The game manager and its helpers point at each other; none of these links is found at
        // run time, so a missing assignment leaves a null field.
        game.atmCustomerManager = customerManager;
        game.cashUIManager = ui;
        game.gameComplete = complete;
        customerManager.gameManager = game;
        customerManager.rewardOfCustomer = 10;
        machines.gameManger = game;
        ui.atmGameManager = game;
        complete.atmGameManager = game;

        // The hall: the machines, their help signs and patience bars, and the walking positions.
        GameObject hall = machines.gameObject;
        // Customers walk from the entrance at x -900 to the exit at x 900, both at y -300.
        machines.CustomerStartPosition = Obj("Entrance", hall, -900, -300).transform;
        machines.CustomerDestinationPosition = Obj("Exit", hall, 900, -300).transform;
        machines.patienceBarBigMachineScrPos = Obj("PatienceOnScreen", hall, 0, 450).transform;
        machines.atmMachines = new GameObject[3];
        machines.objHelp = new GameObject[3];
        machines.patienceBar = new GameObject[3];
        machines.patienceBarNewPos = new Transform[3];
        machines.BigMachine = new GameObject[3];
        var nodes = new GameObject[3];
        var fills = new Image[3];
        // Machine i sits at x = -400 + 400 * i, giving -400, 0 and 400; its patience bar, bar
        // position and node reuse that x.
        for (int i = 0; i < 3; i++)
        {
            // C# shares the for variable across iterations, so without this per-iteration copy
            // every lambda would see i after the loop ends, which is 3.
            int machine = i;
            float x = -400 + 400 * i;
            Button atm = Btn("ATM" + (i + 1), hall, () => machines.showBigATMmachine(machine), x, 0);
            // The Button component is disabled, so tapping a machine does nothing until other code
            // enables it.
            atm.enabled = false;
            Img("Welcome", atm.gameObject);
            machines.atmMachines[i] = atm.gameObject;
            machines.objHelp[i] = Img("Help" + (i + 1), atm.gameObject, 0, 150, false).gameObject;
            // Each patience bar gets its own Canvas, and its fill image is kept in fills so
            // customer i can be handed the fill of machine i.
            machines.patienceBar[i] = Obj("Patience" + (i + 1), hall, x, 200, false);
            Add<Canvas>(machines.patienceBar[i]);
            fills[i] = Img("PatienceFill" + (i + 1), machines.patienceBar[i]);
            machines.patienceBarNewPos[i] = Obj("PatiencePosition" + (i + 1), hall, x, 200).transform;
            // The node 250 below each machine is handed later to the customer with the same index
            // as nodeObjects.
            nodes[i] = Obj("Node" + (i + 1), hall, x, -250);
        }

        // The card screen, shared by the machines: the card is dragged onto the slot, the PIN typed.
        GameObject cardScreen = Obj("CardScreen", canvas, 0, 0, false);
        // A single card screen serves all three machines, so its CardCatchScript holds state for
        // whichever machine is open.
        machines.cardEnterMachine = cardScreen;
        var slot = Add<CardCatchScript>(Solid("CardSlot", cardScreen, 0, 250));
        // The game manager and the machines manager hold the same CardCatchScript instance.
        game.cardCatchScript = machines.cardCatchScript = slot;
        slot.machinesScript = machines;
        slot.enterCardText = Label("InsertCard", cardScreen, "Insert the card", 0, 150).gameObject;
        slot.smallCard = Img("SmallCard", cardScreen, 0, 250, false).gameObject;
        Add<Animation>(slot.smallCard);
        slot.pinText = Label("Pin", cardScreen, "", 300, -300, false).gameObject;
        slot.monitor = Label("PinMonitor", cardScreen, "", 0, 100).gameObject;
        slot.processingText = Label("Processing", cardScreen, "Processing...", 0, 50, false).gameObject;
        slot.pressEnterLabel = Label("PressEnter", cardScreen, "Press Enter", 0, 50, false).gameObject;
        slot.wrongText = Label("WrongPin", cardScreen, "Wrong PIN", 0, 0, false).gameObject;
        slot.wrongTextAnimator = Add<Animator>(slot.wrongText);
        slot.enterPinObj = Obj("PinPad", cardScreen, 0, -100, false);
        // The slot's enterKeys method is passed as the Action<string> that each digit key calls
        // with its digit.
        Keys(slot.enterPinObj, slot.enterKeys);
        slot.enterBtn = Btn("Enter", slot.enterPinObj, slot.enterPressed, 100, -150).gameObject;
        // Enter starts non-interactive; only the slot's own code can turn it on once a PIN is
        // typed.
        slot.enterBtn.GetComponent<Button>().enabled = false;
        // The card lives in its holder; while dragged it is re-parented to the card screen, and it
        // returns to the holder as both base position and old parent.
        GameObject holder = Obj("CardHolder", cardScreen, -300, -300);
        slot.atmcard = Solid("Card", holder);
        var drag = Add<DragCard>(slot.atmcard);
        drag.gameManager = game;
        drag.basePosition = holder;
        drag.parent = cardScreen;
        drag.oldParent = holder;
        drag.mainCamera = camera;
        drag.isMoveAble = true;
        // The lifted sprite is shown during a drag and the plain card sprite otherwise.
        drag.dragImage = Art("CardLifted");
        drag.unDragImage = Art("Card");
        // The PIN script sits on the card itself and writes into the hidden Pin label's Text.
        var pin = slot.pinCodeScript = Add<ATMCardPin>(slot.atmcard);
        pin.ATMPinCode = slot.pinText.GetComponent<Text>();
        pin.enterPinLabel = Label("EnterPin", cardScreen, "Enter the PIN", 0, 50, false).gameObject;
        pin.cardCatchScript = slot;
        // The animator for the "Enter the PIN" label is stored on the slot, not on the PIN script,
        // and starts disabled.
        slot.textAnimator = Add<Animator>(pin.enterPinLabel);
        slot.textAnimator.enabled = false;

        // The three service screens.
        GameObject balanceMachine = machines.BalanceMachine = Obj("BalanceMachine", canvas, 0, 0, false);
        Img("BalanceScreen", balanceMachine);
        var balance = Add<ATMnumberScript>(Obj("BalancePanel", balanceMachine));
        balance.machinesScript = machines;
        balance.monitor = Label("Monitor", balanceMachine).gameObject;
        balance.processingObj = Img("BalanceProcessing", balanceMachine, 0, 0, false).gameObject;
        balance.processingText = Label("Processing", balanceMachine, "Processing...", 0, 50, false).gameObject;
        balance.pressEnterLabel = Label("PressEnter", balanceMachine, "Press Enter", 0, 50, false).gameObject;
        balance.balanceObj = Obj("BalanceBox", balanceMachine, 0, 100, false);
        balance.balanceLabel = Label("Balance", balance.balanceObj).gameObject;
        balance.smallCard = Img("CardOut", balanceMachine, 300, -200, false).gameObject;
        balance.receipt = Img("Receipt", balanceMachine, 300, 0, false).gameObject;
        balance.wrongText = Label("Wrong", balanceMachine, "Wrong PIN", 0, 0, false).gameObject;
        balance.wrongTextAnimator = Add<Animator>(balance.wrongText);
        balance.enterPinObj = Label("EnterPinText", balanceMachine, "Enter the PIN", 0, 50, false).gameObject;
        balance.textAnimator = Add<Animator>(balance.enterPinObj);
        // Enter starts disabled, and Done is created inactive at the bottom of the screen.
        balance.enterBtn = Btn("Enter", balanceMachine, balance.enterPressed, 100, -250).gameObject;
        balance.enterBtn.GetComponent<Button>().enabled = false;
        balance.doneBtn = Btn("Done", balanceMachine, balance.exitPressed, 0, -350, false).gameObject;

        GameObject cashMachine = machines.CashMachine = Obj("CashMachine", canvas, 0, 0, false);
        Img("CashScreen", cashMachine);
        // The cash screen's script is on its own child object, named CashPanel, not on the screen
        // root.
        var cash = Add<ATMcashWithdraw>(Obj("CashPanel", cashMachine));
        cash.machines = machines;
        cash.amountLabel = Label("Amount", cashMachine, "", 0, 100).gameObject;
        cash.enterCashAmountObj = Label("EnterAmount", cashMachine, "Enter the amount", 0, 150, false).gameObject;
        cash.processingText = Label("Processing", cashMachine, "Processing...", 0, 50, false).gameObject;
        cash.pressEnterLabel = Label("PressEnter", cashMachine, "Press Enter", 0, 50, false).gameObject;
        cash.notEnoughAmount = Label("NotEnough", cashMachine, "Insufficient balance", 0, 0, false).gameObject;
        cash.wrongText = Label("Wrong", cashMachine, "Wrong amount", 0, 0, false).gameObject;
        cash.thanksText = Label("Thanks", cashMachine, "Thank you", 0, 150, false).gameObject;
        cash.cashWithDrawAnim = Img("CashOut", cashMachine, 300, -300, false).gameObject;
        cash.smallCard = Img("CardOut", cashMachine, 300, -200, false).gameObject;
        cash.receipt = Img("Receipt", cashMachine, 300, 0, false).gameObject;
        Keys(cashMachine, cash.enterKeys);
        cash.enterBtn = Btn("Enter", cashMachine, cash.enterPressed, 100, -250).gameObject;
        cash.clearBtn = Btn("Clear", cashMachine, cash.clearPressed, -100, -250).gameObject;
        // A chained assignment disables the Button components of both Enter and Clear at once.
        cash.enterBtn.GetComponent<Button>().enabled = cash.clearBtn.GetComponent<Button>().enabled = false;
        cash.doneBtn = Btn("Done", cashMachine, cash.exitPressed, 0, -350, false).gameObject;
        // The due card points at the cash script, but the cash script gets no field pointing back,
        // so the card is reached only through the open action of the big screen.
        var cashCard = Add<ATMCashWithdrawBillCard>(Img("DueCard", cashMachine, -300, 200).gameObject);
        cashCard.cardNumber = Label("CardNumber", cashCard.gameObject);
        cashCard.dueAmount = Label("DueAmount", cashCard.gameObject, "", 0, -50);
        cashCard.cashWithdraw = cash;

        GameObject billMachine = machines.BillMachine = Obj("BillMachine", canvas, 0, 0, false);
        Img("BillScreen", billMachine);
        var bill = Add<ATMBillPayment>(Obj("BillPanel", billMachine));
        bill.machines = machines;
        bill.amountLabel = Label("Amount", billMachine, "", 0, 100).gameObject;
        bill.enterCashAmountObj = Label("EnterAmount", billMachine, "Enter the bill amount", 0, 150, false).gameObject;
        bill.processingText = Label("Processing", billMachine, "Processing...", 0, 50, false).gameObject;
        bill.pressEnterLabel = Label("PressEnter", billMachine, "Press Enter", 0, 50, false).gameObject;
        bill.notEnoughAmount = Label("NotEnough", billMachine, "Insufficient balance", 0, 0, false).gameObject;
        bill.wrongText = Label("Wrong", billMachine, "Wrong amount", 0, 0, false).gameObject;
        bill.thanksText = Label("Thanks", billMachine, "Thank you", 0, 150, false).gameObject;
        bill.showProcessing = Img("BillProcessing", billMachine, 0, 0, false).gameObject;
        bill.smallCard = Img("CardOut", billMachine, 300, -200, false).gameObject;
        bill.receipt = Img("Receipt", billMachine, 300, 0, false).gameObject;
        Keys(billMachine, bill.enterKeys);
        bill.enterBtn = Btn("Enter", billMachine, bill.enterPressed, 100, -250).gameObject;
        bill.clearBtn = Btn("Clear", billMachine, bill.clearPressed, -100, -250).gameObject;
        bill.enterBtn.GetComponent<Button>().enabled = bill.clearBtn.GetComponent<Button>().enabled = false;
        bill.doneBtn = Btn("Done", billMachine, bill.exitPressed, 0, -350, false).gameObject;
        var billCard = Add<ATMbillCard>(Img("BillCard", billMachine, -300, 200).gameObject);
        // Unlike the cash screen, the bill screen keeps a reference to its card object.
        bill.billCard = billCard.gameObject;
        billCard.cardNumber = Label("CardNumber", billCard.gameObject);
        billCard.dueAmount = Label("DueAmount", billCard.gameObject, "", 0, -50);
        billCard.billPayment = bill;

        // A big screen per machine: child 0 holds the helping hands (its child 0) and the order
        // buttons (its child 1), each with its tick.
        var hands = new GameObject[3][];
        var buttons = new GameObject[3][];
        var ticks = new GameObject[3][];
        for (int i = 0; i < 3; i++)
        {
            int machine = i;
            GameObject big = machines.BigMachine[i] = Obj("BigATM" + (i + 1), canvas, 0, 0, false);
            GameObject menu = Obj("Menu", big);
            GameObject handRow = Obj("Hands", menu), buttonRow = Obj("Orders", menu);
            hands[i] = new GameObject[3];
            buttons[i] = new GameObject[3];
            ticks[i] = new GameObject[3];
            // Opening the balance screen only shows it. The cash and bill actions show their
            // screen first, then fill in the customer's due-card details.
            UnityAction[] open =
            {
                machines.showCheckBalanceMachine,
                () => { machines.showCashWithdrawMachine(); cashCard.displayCustomerBillDetail(); },
                () => { machines.showBillPaymentMachine(); billCard.displayCustomerBillDetail(); },
            };
            for (int k = 0; k < 3; k++)
            {
                // Row k sits at y = 100 - 100 * k, giving 100, 0 and -100, and each hand sits 150
                // to the right of its button.
                hands[i][k] = Img(Orders[k] + "Hand", handRow, 150, 100 - 100 * k, false).gameObject;
                Button order = Btn(Orders[k], buttonRow, open[k], 0, 100 - 100 * k);
                // Order buttons start non-interactive, like the machine buttons in the hall.
                order.enabled = false;
                buttons[i][k] = order.gameObject;
                ticks[i][k] = Img(Orders[k] + "Tick", order.gameObject, 100, 0, false).gameObject;
            }
            // Close passes the per-iteration machine copy, so each big screen closes its own
            // machine.
            Btn("Close", big, () => machines.crossBtnPressed(machine), 300, 300);
        }

        // One customer per machine, reused for each customer who comes to it.
        var customers = new ATMCustomer[3];
        for (int i = 0; i < 3; i++)
        {
            // Every customer body starts at the entrance coordinates, -900 and -300.
            Image body = Img("Customer" + (i + 1), customerManager.gameObject, -900, -300, false);
            ATMCustomer c = customers[i] = Add<ATMCustomer>(body.gameObject);
            c.atmNumber = i;
            // Customers 0 and 2 are male and customer 1 is not.
            c.isMale = i != 1;
            c.balanceAmount = Balances[i];
            c.atmCustomerManager = customerManager;
            c.machines = machines;
            c.atmNumberScript = balance;
            c.atmCashWithDraw = cash;
            c.atmBillPAyment = bill;
            c.cardCatchScript = slot;
            c.playerAnimation = Add<Animator>(body.gameObject);
            c.CharacterMenu = Obj("Bubble" + (i + 1), body.gameObject, 0, 250, false);
            c.CustomerOrders = Array.ConvertAll(Orders, o => Img("Wants" + o, c.CharacterMenu, 0, 0, false).gameObject);
            // Hands and buttons are shallow copies, so replacing an entry in a customer's array
            // leaves the shared jagged array alone. The ticks array is the same object, so changes
            // to it are seen by both.
            c.machineHelpingHands = (GameObject[])hands[i].Clone();
            c.machineBtns = (GameObject[])buttons[i].Clone();
            c.machineTicks = ticks[i];
            c.nodeObjects = nodes[i];
            c.patienceBarNewPos = machines.patienceBarNewPos[i].gameObject;
            c.patienceBar = fills[i];
            c.CustomerStartPosition = machines.CustomerStartPosition;
        }
        // The same customers array object is shared by the manager, the machines manager and all
        // three service screens, so replacing one entry changes it for all of them.
        customerManager.customers = machines.customer = balance.player = cash.player = bill.player = customers;
        // Serialized strings and arrays start empty, not null.
        slot.value = balance.value = cash.value = bill.value = pin.pin = "";
        // The cash screen keeps two matching buffers and the bill screen keeps its own pair, so
        // every buffer starts empty.
        slot.stringForMatching = balance.stringForMatching = cash.stringForMatching = cash.stringForCashMatching = new char[0];
        bill.stringForMatching = bill.stringForBillMatching = new char[0];

        // The level HUD: target screen with Play, the clock and the coins.
        GameObject targetPanel = Obj("TargetPanel", canvas, 0, 0, false);
        // The target screen starts at y 1200, the off-screen position; entry 0 of the positions
        // array is on screen and entry 1 is off screen.
        ui.targetScreen = Img("TargetScreen", targetPanel, 0, 1200).gameObject;
        ui.targetScreenPositions = new[] { Obj("TargetOnScreen", targetPanel), Obj("TargetOffScreen", targetPanel, 0, 1200) };
        ui.levelNumber = Label("LevelNumber", ui.targetScreen, "", 0, 200);
        ui.totalCustomer = Label("TotalCustomers", ui.targetScreen, "", 0, 100);
        ui.targetCustomes = Label("TargetCustomers", ui.targetScreen, "", 0, 0);
        ui.timeText = Label("LevelTime", ui.targetScreen, "", 0, -100);
        Btn("Play", ui.targetScreen, ui.clickOnPlayButtonOfAtmGame, 0, -250);
        // The clock and coin counter sit at the top left and top right, each pointing back at the
        // UI manager.
        Timer timer = ui.timer = Add<Timer>(Obj("Timer", canvas, -400, 450));
        timer.uiManager = ui;
        timer.clockText = Label("Clock", timer.gameObject, "0");
        Coins coins = ui.coins = Add<Coins>(Obj("Coins", canvas, 400, 450));
        coins.uiManager = ui;
        coins.coinsText = Label("CoinCount", coins.gameObject, "0");
        coins.coinImage = Img("CoinIcon", coins.gameObject, -60).gameObject;
        Add<Animation>(coins.coinImage);
        coins.coinsParticles = Obj("CoinParticles", coins.gameObject, 0, 0, false);

        // Level end dialogues.
        GameObject onScreen = complete.newPosition = Obj("DialogueOnScreen", canvas);
        GameObject offScreen = Obj("DialogueOffScreen", canvas, 0, 1200);
        GameObject won = complete.levelCompleteDialogue = Img("LevelComplete", Obj("CompletePanel", canvas, 0, 0, false), 0, 1200).gameObject;
        complete.levelCompleteAnim = Add<Animation>(won);
        complete.starsParticles = Add<ParticleSystem>(Obj("StarParticles", won));
        complete.star = Art("Star");
        complete.starsImages = new Image[3];
        // Stars sit at x -100, 0 and 100 and start with the empty-star sprite; complete.star holds
        // the filled sprite.
        for (int k = 0; k < 3; k++)
        {
            complete.starsImages[k] = Img("Star" + (k + 1), won, -100 + 100 * k, 100);
            complete.starsImages[k].sprite = Art("NoStar");
            Add<Animation>(complete.starsImages[k].gameObject);
        }
        GameObject lost = complete.levelFailDialogue = Img("LevelFailed", Obj("FailPanel", canvas, 0, 0, false), 0, 1200).gameObject;
        // Entry 0 is the coin total on the win dialogue and entry 1 is the one on the fail
        // dialogue.
        complete.totalCoinsText = new[] { Label("TotalCoins", won, "0"), Label("TotalCoins", lost, "0") };
        Btn("Next", won, complete.clickOnNext, 200, -200);
        complete.WatchVedioButton = Btn("Watch", won, complete.clickOnWatch, 0, -300).gameObject;
        // Replay and Home go on both dialogues, while Next and Watch exist only on the win
        // dialogue.
        foreach (GameObject dialogue in new[] { won, lost })
        {
            Btn("Replay", dialogue, complete.clickOnReplay, 0, -200);
            Btn("Home", dialogue, complete.clickOnHome, -200, -200);
        }

        // Pause and settings.
        var pause = Add<PauseGame>(Obj("PauseGame", canvas));
        pause.uiManager = ui;
        pause.pauseDialogue = Img("PauseDialogue", Obj("PausePanel", canvas, 0, 0, false), 0, 1200).gameObject;
        pause.positionDialogue = new[] { onScreen, offScreen };
        Btn("Pause", canvas, pause.clickOnPauseDialogue, -400, 350);
        Btn("Resume", pause.pauseDialogue, pause.clickOnResumeButton, 0, 100);
        Btn("Restart", pause.pauseDialogue, pause.clickOnReplayButton, 0, 0);
        Btn("Menu", pause.pauseDialogue, pause.clickOnHomeButton, 0, -100);
        // The button is created with no action because its handler belongs to the Setting
        // component, which can only be added once the button object exists.
        Button settingsButton = Btn("Settings", canvas, null, 400, 350);
        var setting = Add<Setting>(settingsButton.gameObject);
        settingsButton.onClick.AddListener(setting.clickOnSettingButton);
        // The sound and music toggles are children of the settings button, and their target
        // positions at y 250 and 150 are kept as separate markers.
        setting.soundImage = Btn("Sound", setting.gameObject, setting.clickOnSoundToggle, 0, 0, false).GetComponent<Image>();
        setting.musicImage = Btn("Music", setting.gameObject, setting.clickOnMusicToggle, 0, 0, false).GetComponent<Image>();
        setting.buttonPositions = new[] { Obj("SoundPosition", canvas, 400, 250), Obj("MusicPosition", canvas, 400, 150) };
        // Each pair lists the on sprite first and the off sprite second.
        setting.soundImages = Arts("SoundOn", "SoundOff");
        setting.musicImages = Arts("MusicOn", "MusicOff");
    }

    /// <summary>Keys "0" to "9", each typing its digit.</summary>
    static void Keys(GameObject pad, Action<string> type)
    {
        // Digit d sits at x = -100 + 100 * ((d + 2) % 3) and y = -200 + 50 * (d / 3). For example,
        // 0 lands at (100, -200), 1 at (-100, -200), 5 at (0, -150) and 9 at (100, -50).
        for (int d = 0; d < 10; d++)
        {
            // The digit string is built once per key and captured by the lambda, so each button
            // types its own digit rather than the loop's final value.
            string key = d.ToString();
            Btn(key, pad, () => type(key), -100 + 100 * ((d + 2) % 3), -200 + 50 * (d / 3));
        }
    }
}
