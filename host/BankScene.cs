/*
 * Builds the bank counter level in code and wires each component to the GameManager and to each
 * other, with no lookups at run time. Build goes from the lobby to the cashier counter, then the
 * HUD, dialogues and tutorial. The Services order ties together the form list, the customer cards
 * and the printer receipts. Cash, Card and Form are helpers that create one draggable note or
 * bundle, card or receipt, or paperwork form, set its shared references and return it for the
 * caller to finish.
 */
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene 2, the bank counter level: the lobby with the door, the ticket machine and the four
/// customers, the cashier counter (computer, keyboard, forms, cash board, drawer, scanner) and the
/// level's HUD and dialogues.
/// </summary>
public static class BankScene
{
    /// <summary>
    /// Index 0 is balance inquiry, 1 is check cash, 2 and 3 are the two utility bills and 4 is cash
    /// deposit. The form list, the customer cards and the printer receipts all index this array.
    /// </summary>
    static readonly string[] Services = { GameConstants.balanceIquiry, GameConstants.checkCash, GameConstants.utilityBills0, GameConstants.utilityBills1, GameConstants.cashDeposit };
    /// <summary>
    /// Note values in descending order. Index i names drawer note i, its home marker and its slot,
    /// and sets the value each of them carries.
    /// </summary>
    static readonly int[] NoteValues = { 100, 50, 20, 10, 5, 2, 1 };

    public static void Build()
    {
        Camera cam = MainCamera();
        GameObject canvas = Obj("Canvas");
        GameObject gmObj = Obj("GameManager", canvas);
        GameManager gm = Add<GameManager>(gmObj);
        Add<OrderData>(gmObj);
        // Both GameManager handlers hang on the same "Zoom In" clip and differ only in the bool
        // argument; the animator starts disabled.
        Animator zoom = Add<Animator>(gmObj);
        zoom.enabled = false;
        zoom.AddEvent("Zoom In", true, 1, gm.showCustomerMenu);
        zoom.AddEvent("Zoom In", false, 1, gm.sendCustomerForSit);
        // The drag layer is passed as the parent of every draggable built here: tickets, receipts,
        // cards, drawer notes, the board's note template and the bundle.
        GameObject drag = Obj("DragLayer", canvas);

        // Lobby: door, ticket machine, customers.
        GameObject lobby = gm.loby = Img("Lobby", canvas).gameObject;
        GameObject door = Img("Door", lobby, -400, 0).gameObject;
        gm.doorScript = Add<DoorScript>(door);
        gm.doorScript.gameManager = gm;
        Animator doorAnim = Add<Animator>(door);
        doorAnim.enabled = false;
        // doorHasOpened is attached as an event on the door's "Open" clip; the animator itself
        // starts disabled.
        doorAnim.AddEvent("Open", true, 1, gm.doorScript.doorHasOpened);

        GameObject machineObj = Img("Machine", lobby, 300, 0).gameObject;
        Machine machine = gm.machine = Add<Machine>(machineObj);
        machine.gameManager = gm;
        // Button i passes i to clickOnButtonOfMachine, so 0 is balance, 1 check, 2 bill and 3
        // deposit, stacked at y 40, 10, -20 and -50.
        string[] buttons = { "Balance", "Check", "Bill", "Deposit" };
        machine.machineButtons = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // A per-iteration copy, because a lambda capturing the for variable would see 4 after
            // the loop.
            int service = i;
            machine.machineButtons[i] = Btn(buttons[i], machineObj, () => machine.clickOnButtonOfMachine(service), 300, 40 - 30 * i).gameObject;
        }
        GameObject tickets = machine.recipt = Obj("Tickets", machineObj, 0, -100);
        // Two token tickets wait in the machine, each named "Token" and flagged isToken.
        for (int i = 0; i < 2; i++)
        {
            Recipt ticket = Card("Ticket", tickets, gm, cam, drag, "Token");
            ticket.isToken = true;
        }

        CustomerManager cm = gm.customerManager = Add<CustomerManager>(Obj("CustomerManager", lobby));
        cm.gameManager = gm;
        // A customer walks to Walk, uses the machine at AtMachine (its left position) and sits at
        // Seat (its right position). At the counter, AtCounter and Exit are used instead.
        GameObject walk = Obj("Walk", lobby, -200, 0), atMachine = Obj("AtMachine", lobby, 200, 0), seat = Obj("Seat", lobby, 0, -200);
        GameObject counter = gm.cashierModule = Img("Counter", canvas, 0, 0, false).gameObject;
        GameObject atCounter = Obj("AtCounter", counter, 0, 200), exit = Obj("Exit", counter, -500, 200);
        // Each constant is used both as the customer's GameObject name and as nameOfCustomer.
        string[] names = { GameConstants.balanceOfCustomer1, GameConstants.balanceOfCustomer2, GameConstants.balanceOfCustomer3, GameConstants.balanceOfCustomer4 };
        for (int i = 0; i < 4; i++)
        {
            GameObject c = Solid(names[i], cm.gameObject, -400, 0, false);
            Customer customer = Add<Customer>(c);
            Add<Canvas>(c);
            customer.playerAnimation = Add<Animator>(c);
            customer.customerManager = cm;
            customer.nameOfCustomer = names[i];
            // Customers 0 and 3 are male; customers 1 and 2 are not.
            customer.isMale = i == 0 || i == 3;
            customer.CharacterMenu = Obj("Menu", c, 0, 120, false);
            // Three service slots sit at x 0, 40 and 80, each with a hidden tick at the same x.
            // The sprite list has four icons, one per service type.
            customer.servicesImages = new Image[3];
            customer.tickParent = Obj("Ticks", c, 0, 120);
            for (int k = 0; k < 3; k++)
            {
                customer.servicesImages[k] = Img("Service" + (k + 1), customer.CharacterMenu, 40 * k);
                customer.servicesImages[k].enabled = false;
                Img("Tick" + (k + 1), customer.tickParent, 40 * k, 0, false);
            }
            customer.serviceSprites = Arts("BalanceInquiryIcon", "CheckCashIcon", "UtilityBillIcon", "CashDepositIcon");
            // The patience fill is the child image of a PatienceBar object placed 160 above the
            // customer.
            customer.patienceBar = Img("Patience", Img("PatienceBar", c, 0, 160, false).gameObject);
            customer.walkPosition = walk;
            customer.leftPosition = atMachine;
            customer.rightPosition = seat;
            customer.cashierPosition = atCounter;
            customer.finishPosition = exit;
            cm.customerList.Add(customer);
        }

        // Cashier counter: computer with its keyboard screen, forms, printer and stamp.
        GameObject computerObj = Solid("Computer", counter, 300, 100);
        Computer computer = gm.computer = Add<Computer>(computerObj);
        computer.gameManager = gm;
        computer.proceedImage = Img("Proceed", computerObj, 0, 0, false).gameObject;
        computer.veryigyingText = Label("Verifying", computerObj, "", 0, 0, false).gameObject;
        GameObject screen = computer.KeyBoardImage = Img("KeyboardScreen", computerObj, 0, -200, false).gameObject;
        KeyBoard keyBoard = gm.keyBoard = Add<KeyBoard>(screen);
        keyBoard.gameManager = gm;
        // The keyboard's strings and matching buffer start empty rather than null.
        keyBoard.value = keyBoard.stringFromBillOrCheck = keyBoard.commandFromBillOrCheck = "";
        keyBoard.stringForMatching = new char[0];
        keyBoard.monitor = Label("Monitor", screen).gameObject;
        keyBoard.commandText = Label("Command", screen);
        keyBoard.wrongText = Label("Wrong", screen, "Wrong Key");
        keyBoard.wrongText.enabled = false;
        // One key for each of the 36 digits and capital letters; each sends its character as a
        // string, and Enter sends the word "enter".
        foreach (char ch in "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ")
        {
            string key = ch.ToString();
            Btn(key, screen, () => keyBoard.enterKeys(key));
        }
        Btn("Enter", screen, () => keyBoard.enterKeys("enter"));
        GameObject forms = Obj("Forms", screen, -300, 0);
        BillAndCheckManager bcm = gm.billAndCheckManager = Add<BillAndCheckManager>(forms);
        bcm.gameManager = gm;
        // Electricity takes the first utility-bill service name and gas the second; both get the
        // three reading labels that other forms lack.
        Bill electricity = Form<Bill>("ElectricityBill", forms, bcm, Services[2]), gas = Form<Bill>("GasBill", forms, bcm, Services[3]);
        foreach (Bill bill in new[] { electricity, gas })
        {
            bill.currentReading = Label("PresentReading", bill.gameObject);
            bill.previosReading = Label("PreviousReading", bill.gameObject);
            bill.totalUsage = Label("Usage", bill.gameObject);
        }
        // The form order follows Services, so billAndCheck[k] is the form for Services[k].
        bcm.billAndCheck = new BillAndCheck[] { Form<BalanceInquiry>("BalanceForm", forms, bcm, Services[0]), Form<CashCheck>("Cheque", forms, bcm, Services[1]), electricity, gas, Form<CashDeposite>("DepositSlip", forms, bcm, Services[4]) };
        GameObject verify = computer.verifyDialogue = Img("Verify", Obj("VerifyPanel", computerObj, 0, 0, false), 0, 0, false).gameObject;
        computer.computerInfo = new Text[4];
        // Four info lines on the verify dialogue, at y 60, 30, 0 and -30.
        for (int i = 0; i < 4; i++) computer.computerInfo[i] = Label("Info" + (i + 1), verify, "", 0, 60 - 30 * i, false);
        Btn("OK", verify, computer.clickOnOkButtonOfVerigyDialogue, 0, -80);
        GameObject printer = Obj("Printer", computerObj, 200, 0);
        computer.printerRecipt = new GameObject[4];
        // Receipt i takes Services[i == 0 ? 0 : i + 1], so the four receipts are balance, the two
        // utility bills and deposit. Check cash gets no receipt, and each sprite is the service
        // name plus "Receipt".
        for (int i = 0; i < 4; i++)
        {
            Recipt receipt = Card("Receipt", printer, gm, cam, drag, Services[i == 0 ? 0 : i + 1]);
            receipt.isPrinterRecipt = true;
            receipt.GetComponent<Image>().sprite = Art(receipt.nameOfCard + "Receipt");
            computer.printerRecipt[i] = receipt.gameObject;
        }
        computer.window = Img("Window", counter, 0, 150).gameObject;
        // The stamp starts exactly on its home marker at (450, 0).
        computer.stempOriginalPosition = Obj("StampHome", counter, 450, 0);
        computer.stemp = Img("Stamp", counter, 450, 0).gameObject;

        // The customer's cards, one per service name.
        GameObject cards = Obj("Cards", counter, 100, -100);
        gm.recipt = new GameObject[5];
        // One customer card per service, each named by the same string it carries as nameOfCard.
        // Unlike the tickets and receipts, these are marked movable.
        for (int i = 0; i < 5; i++)
        {
            Recipt card = Card(Services[i], cards, gm, cam, drag, Services[i]);
            card.isCustomerCard = true;
            card.isMoveAble = true;
            gm.recipt[i] = card.gameObject;
        }

        // Cash board, drawer and the customer's bundle.
        GameObject boardObj = Img("CashBoard", counter, -200, 0, false).gameObject;
        GameObject bankObj = Solid("BankCash", boardObj);
        BankCash bank = gm.bankCash = Add<BankCash>(bankObj);
        bank.gameManager = gm;
        bank.parent = boardObj;
        bank.cashText = Label("CashText", boardObj, "", 0, 100);
        bank.doneButton = Btn("Done", boardObj, bank.clickOnDoneButton, 0, -100, false).GetComponent<Image>();
        bank.currencyImages = Arts("Note1", "Note2", "Note5", "Note10", "Note20", "Note50", "Note100");
        bank.currencyPosition = Obj("NotesOnBoard", boardObj);
        // The board begins with no notes; currencyNotes starts as an empty array, not null.
        bank.currencyNotes = new GameObject[0];
        // The template note keeps its GameObject but has its Image disabled. Its drag settings
        // return a note to the NotesOnBoard marker, both as base position and old parent.
        GameObject template = bank.currencyNoteForClone = Solid("CustomerNote", bankObj);
        template.GetComponent<Image>().enabled = false;
        ReciveCurrencyDrag noteDrag = Add<ReciveCurrencyDrag>(template);
        noteDrag.gameManager = gm;
        noteDrag.mainCamera = cam;
        noteDrag.parent = drag;
        noteDrag.oldParent = bank.currencyPosition;
        noteDrag.basePosition = bank.currencyPosition;
        noteDrag.isMoveAble = true;

        GameObject drawer = Img("Drawer", counter, -200, -250).gameObject;
        CurrencyManager currency = gm.currencyManager = Add<CurrencyManager>(drawer);
        currency.gameManager = gm;
        currency.dragCurrency = new DragCurrency[7];
        currency.recieveCurrency = new RecieveCurrency[7];
        for (int i = 0; i < 7; i++)
        {
            // Note i sits at x = 60 * i - 180, so the 100 note is at -180 and the 1 note at 180.
            // Its home marker shares that x, and its slot sits 50 below it.
            DragCurrency note = currency.dragCurrency[i] = Cash(Solid("Cash" + NoteValues[i], drawer, 60 * i - 180), gm, cam, drag, drawer, Obj("Cash" + NoteValues[i] + "Home", drawer, 60 * i - 180));
            // The note's Image is set fully transparent (alpha 0) but stays enabled.
            note.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            note.currencyValue = NoteValues[i];
            // Height 60 and width 30 are set on every drawer note.
            note.hight = 60;
            note.width = 30;
            RecieveCurrency slot = currency.recieveCurrency[i] = Add<RecieveCurrency>(Solid("Slot" + NoteValues[i], drawer, 60 * i - 180, -50));
            slot.currencyValue = NoteValues[i];
        }
        // Entry 0, BundleFrom, sits at the counter spot (0, 200); entry 1, BundleTo, is where the
        // bundle is placed and where it returns when dropped.
        gm.currencyOfCustomerPosition = new[] { Obj("BundleFrom", counter, 0, 200), Obj("BundleTo", counter, -200, 0) };
        gm.currencyOfCustomer = Solid("Bundle", counter, -200, 0, false);
        DragCurrency bundle = Cash(gm.currencyOfCustomer, gm, cam, drag, counter, gm.currencyOfCustomerPosition[1]);
        // The bundle is flagged isGaddi, which sets it apart from the seven drawer notes built by
        // the same helper.
        bundle.isGaddi = true;
        bundle.isMoveAble = true;
        gm.recieveCurrencyFromCustomer = Add<RecieveCurrenceyFromCustomer>(Obj("CashFromCustomer", counter));
        gm.recieveCurrencyFromCustomer.gameManager = gm;

        // The scanner behind its lock.
        GameObject scannerObj = Solid("Scanner", counter, 400, -200);
        scannerObj.GetComponent<Image>().color = Color.gray;
        scannerObj.GetComponent<BoxCollider2D>().enabled = false;
        Scanner scanner = gm.scanner = Add<Scanner>(scannerObj);
        scanner.gameManager = gm;
        scanner.positions = new[] { Obj("ScanFrom", scannerObj, 0, 50), Obj("ScanTo", scannerObj, 0, -50) };
        // The lock button has no click action of its own, and its UnlokingItem asks 100 coins.
        GameObject lockObj = Btn("ScannerLock", counter, null, 400, -200).gameObject;
        UnlokingItem lockItem = Add<UnlokingItem>(lockObj);
        lockItem.objectToUnlock = scannerObj;
        lockItem.objectNecessaryForRunScript = scannerObj;
        lockItem.particles = Obj("UnlockParticles", counter, 0, 0, false);
        lockItem.itemOfPrice = 100;

        // HUD: counts, coins, score, next, pause, settings, power-ups, target screen.
        GameObject hud = Obj("HUD", canvas);
        CashUIManager ui = gm.cashUIManager = Add<CashUIManager>(hud);
        ui.gameManager = gm;
        ui.nextButton = Btn("Next", hud, ui.clickOnNextButton, 400, -300, false).gameObject;
        Coins coins = ui.coins = Add<Coins>(Obj("Coins", hud, -400, 300));
        coins.uiManager = ui;
        coins.coinsText = Label("CoinsText", coins.gameObject);
        coins.coinImage = Img("CoinIcon", coins.gameObject).gameObject;
        Add<Animation>(coins.coinImage);
        coins.coinsParticles = Obj("CoinParticles", coins.gameObject, 0, 0, false);
        CustomerUI count = ui.customerUI = Add<CustomerUI>(Obj("CustomerCount", hud, -200, 300));
        count.uiManager = ui;
        count.customerEnterText = Label("CustomersIn", count.gameObject);
        count.customerTotalText = Label("CustomersTotal", count.gameObject, "", 30);
        Score score = Add<Score>(Obj("Score", hud, 0, 300));
        score.uiManager = ui;
        score.coinsText = Label("ScoreText", score.gameObject);
        gm.adButton = Add<Animation>(Btn("AdButton", hud, gm.clickOnAdButton, 400, 300).gameObject);
        ui.powerUpButtons = new GameObject[2];
        string[] powerUps = { "StopTime", "RefreshTime" };
        // Prices 30 and 40 match StopTime and RefreshTime. price is copied per iteration so each
        // lambda keeps its own value, and both buttons start disabled.
        int[] prices = { 30, 40 };
        UnlockingItemManager uim = gm.unlockingItemManager = Add<UnlockingItemManager>(Obj("UnlockingItemManager", canvas));
        for (int i = 0; i < 2; i++)
        {
            int price = prices[i];
            Button b = Btn(powerUps[i], counter, i == 0 ? () => uim.clickOnStopTimeOfCustomer(price) : () => uim.clickOnRefreshTimeOfCustomer(price), 450, 100 - 80 * i);
            b.enabled = false;
            Label(powerUps[i] + "Price", b.gameObject, price.ToString());
            ui.powerUpButtons[i] = b.gameObject;
        }
        // Entry 0 is the on-screen marker and entry 1 the off-screen one at y 800, where the
        // target screen starts.
        ui.targetScreenPositions = new[] { Obj("TargetIn", hud), Obj("TargetOut", hud, 0, 800) };
        GameObject target = ui.targetScreen = Img("TargetScreen", Obj("TargetPanel", hud, 0, 0, false), 0, 800).gameObject;
        ui.levelNumber = Label("LevelNo", target, "", 0, 100);
        ui.targetCoins = Label("TargetCoins", target, "", 0, 50);
        ui.targetCustomes = Label("TargetCustomers", target);
        ui.totalCustomer = Label("TotalCustomers", target, "", 0, -30);
        ui.timeText = Label("LevelTime", target, "", 0, -60);
        Btn("Play", target, ui.clickOnPlayButton, 0, -100);
        ui.timer = Add<Timer>(hud);
        ui.timer.uiManager = ui;
        // The clock writes into the same Text as the target screen's LevelTime label.
        ui.timer.clockText = ui.timeText;

        // The Pause button is created without an action; its listener is added once the PauseGame
        // component exists on that same object.
        PauseGame pause = Add<PauseGame>(Btn("Pause", hud, null, 450, 300).gameObject);
        pause.GetComponent<Button>().onClick.AddListener(pause.clickOnPauseDialogue);
        pause.uiManager = ui;
        pause.positionDialogue = new[] { Obj("PauseIn", hud), Obj("PauseOut", hud, 0, 800) };
        pause.pauseDialogue = Img("PauseDialogue", Obj("PausePanel", hud, 0, 0, false), 0, 800).gameObject;
        Btn("Resume", pause.pauseDialogue, pause.clickOnResumeButton, 0, 50);
        Btn("PauseReplay", pause.pauseDialogue, pause.clickOnReplayButton);
        Btn("PauseHome", pause.pauseDialogue, pause.clickOnHomeButton, 0, -50);

        // Same pattern as Pause: the click listener is added after the Setting component is placed
        // on the button.
        Setting setting = Add<Setting>(Btn("Settings", hud, null, 350, 300).gameObject);
        setting.GetComponent<Button>().onClick.AddListener(setting.clickOnSettingButton);
        setting.soundImage = Btn("SoundToggle", setting.gameObject, setting.clickOnSoundToggle, 0, 0, false).GetComponent<Image>();
        setting.musicImage = Btn("MusicToggle", setting.gameObject, setting.clickOnMusicToggle, 0, 0, false).GetComponent<Image>();
        setting.buttonPositions = new[] { Obj("SoundTogglePlace", hud, 350, 220), Obj("MusicTogglePlace", hud, 350, 140) };
        setting.soundImages = Arts("SoundOn", "SoundOff");
        setting.musicImages = Arts("MusicOn", "MusicOff");

        // Unlock and power-up dialogues (one panel), and the shop.
        uim.gameManager = gm;
        // objectsToUnlock and lockButton are parallel one-entry arrays for the scanner lock.
        uim.objectsToUnlock = new[] { lockObj };
        uim.lockButton = new[] { Add<Animation>(lockObj) };
        lockItem.unlockingItemManager = uim;
        uim.unlockDialoguePositions = new[] { Obj("DialogIn", canvas), Obj("DialogOut", canvas, 0, 800) };
        GameObject dialogs = Obj("DialogPanel", canvas, 0, 0, false);
        GameObject unlock = uim.unlockItemDialogue = Img("UnlockDialogue", dialogs, 0, 800).gameObject;
        uim.priceText = Label("UnlockPrice", unlock, "", 0, 50);
        uim.totalPriceText = Label("UnlockCoins", unlock);
        Btn("UnlockOK", unlock, uim.clickOnOkButton, -50, -50);
        Btn("UnlockNotNow", unlock, uim.clickOnNotNowButton, 50, -50);
        // The unlock and power-up dialogues share one panel, and both start at y 800.
        GameObject power = uim.powerUpDialgue = Img("PowerUpDialogue", dialogs, 0, 800).gameObject;
        uim.priceTextPowerUp = Label("PowerUpPrice", power, "", 0, 50);
        uim.totalPriceTextPowerUp = Label("PowerUpCoins", power);
        Btn("PowerUpOK", power, uim.clickOnOkButtonPowerUpDialogue, -50, -50);
        Btn("PowerUpNotNow", power, uim.clickNotNowButtonPowerUpDialogue, 50, -50);
        // The shop has its own panel and closes through the unlocking manager rather than through
        // Shop.
        GameObject shopObj = uim.shopDialogue = Img("Shop", Obj("ShopPanel", canvas, 0, 0, false), 0, 800).gameObject;
        Shop shop = Add<Shop>(shopObj);
        shop.gameManager = gm;
        shop.coinsText = Label("ShopCoins", shopObj, "", 0, 100);
        shop.unlockEverythingButton = Btn("UnlockEverything", shopObj, shop.clickonUnlockAllButton, 0, 50).gameObject;
        shop.unlockAllLevels = Btn("UnlockAllLevels", shopObj, shop.clickonUnlockAllLevelsButton).gameObject;
        shop.removeAdsButton = Btn("RemoveAds", shopObj, shop.clickOnRemoveAdsButton, 0, -50).gameObject;
        Btn("FreeCoins", shopObj, shop.clickOnGetFreeCoins, 0, -100);
        Btn("ShopClose", shopObj, uim.clickOnCrossButtonOfShop, 100, 100);

        // Level end: complete and fail dialogues, rating dialogue.
        GameComplete complete = gm.gameComplete = Add<GameComplete>(Obj("GameComplete", canvas));
        complete.gameManager = gm;
        complete.newPosition = Obj("DialogCenter", canvas);
        GameObject won = complete.levelCompleteDialogue = Img("LevelComplete", Obj("CompletePanel", canvas, 0, 0, false), 0, 800).gameObject;
        GameObject lost = complete.levelFailDialogue = Img("LevelFailed", Obj("FailPanel", canvas, 0, 0, false), 0, 800).gameObject;
        // Stars sit at x -60, 0 and 60, and complete.star holds the sprite for a won star.
        complete.starsImages = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            complete.starsImages[i] = Img("Star" + (i + 1), won, 60 * i - 60, 100);
            Add<Animation>(complete.starsImages[i].gameObject);
        }
        complete.star = Art("StarGot");
        // Entry 0 is the coin total on the win dialogue and entry 1 the one on the fail dialogue;
        // customersText is left as an empty array.
        complete.totalCoinsText = new[] { Label("CompleteCoins", won, "", 0, 50), Label("FailCoins", lost, "", 0, 50) };
        complete.customersText = new Text[0];
        complete.levelCompleteAnim = Add<Animation>(won);
        complete.starsParticles = Add<ParticleSystem>(Obj("StarParticles", won));
        Btn("NextLevel", won, complete.clickOnNext, 100, -100);
        Btn("Replay", won, complete.clickOnReplay, 0, -100);
        Btn("Home", won, complete.clickOnHome, -100, -100);
        complete.WatchVedioButton = Btn("Watch", won, complete.clickOnWatch, 0, -150).gameObject;
        // The fail dialogue gets its own Replay and Home plus SkipLevel, and Next exists only on
        // the win dialogue.
        Btn("FailReplay", lost, complete.clickOnReplay, 50, -100);
        Btn("FailHome", lost, complete.clickOnHome, -50, -100);
        Btn("SkipLevel", lost, complete.calickOnSkipLevelWatchVedio, 0, -150);

        // Entry 0 is the on-screen marker and entry 1 the off-screen one; the rate dialogue starts
        // at y 800.
        gm.rateDialoguePositions = new[] { Obj("RateIn", canvas), Obj("RateOut", canvas, 0, 800) };
        gm.rateDialogue = Img("RateDialogue", Obj("RatePanel", canvas, 0, 0, false), 0, 800).gameObject;
        Btn("Like", gm.rateDialogue, gm.clickOnLikeButton, -100, -50);
        Btn("DontLike", gm.rateDialogue, gm.clickOnDontLikeButton, 0, -50);
        Btn("NotNow", gm.rateDialogue, gm.clickOnNotNow, 100, -50);

        // The tutorial hand, drawn over everything.
        Tutorial tutorial = Add<Tutorial>(Obj("Tutorial", canvas));
        // The hand starts inactive, and its two sprites, open and pressed, are given in that
        // order.
        tutorial.hand = Img("Hand", tutorial.gameObject, 0, 0, false).gameObject;
        tutorial.dummy = Obj("Dummy", tutorial.gameObject);
        tutorial.handsImages = Arts("HandOpen", "HandPress");
    }

    /// <summary>A draggable note or bundle (DragCurrency) that flies back to basePosition when dropped.</summary>
    static DragCurrency Cash(GameObject o, GameManager gm, Camera cam, GameObject drag, GameObject oldParent, GameObject basePosition)
    {
        // The caller sets the flags, such as isGaddi or currencyValue, after the shared drag
        // references are filled here.
        DragCurrency cash = Add<DragCurrency>(o);
        cash.gameManager = gm;
        cash.mainCamera = cam;
        cash.parent = drag;
        cash.oldParent = oldParent;
        cash.basePosition = basePosition;
        return cash;
    }

    /// <summary>A draggable card or receipt (Recipt), hidden until the game shows it.</summary>
    static Recipt Card(string name, GameObject holder, GameManager gm, Camera cam, GameObject drag, string nameOfCard)
    {
        // The holder is both the old parent and the base position, so a dropped card returns to
        // where it was created.
        GameObject o = Solid(name, holder, 0, 0, false);
        Add<Animation>(o);
        Recipt card = Add<Recipt>(o);
        card.gameManager = gm;
        card.mainCamera = cam;
        card.parent = drag;
        card.oldParent = holder;
        card.basePosition = holder;
        card.nameOfCard = nameOfCard;
        return card;
    }

    /// <summary>A bill, check or slip with its customer and amount texts, hidden until shown.</summary>
    static T Form<T>(string name, GameObject forms, BillAndCheckManager bcm, string service) where T : BillAndCheck, new()
    {
        // Every form gets a name label at y 60, an account label at y 30 and a single amount label
        // at y -30.
        GameObject o = Img(name, forms, 0, 0, false).gameObject;
        T form = Add<T>(o);
        form.billAndCashManager = bcm;
        form.billOrCheckName = service;
        form.name = Label("CustomerName", o, "", 0, 60);
        form.accountNumber = Label("AccountNo", o, "", 0, 30);
        form.totalAmount = new[] { Label("Amount", o, "", 0, -30) };
        return form;
    }
}
