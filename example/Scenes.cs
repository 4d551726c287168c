/*
 * Builds every scene other than the levels and registers them by name with the Engine. Launch
 * creates the persistent managers, each named and tagged by its own type name, and the background
 * music with its five tracks. StartPanel builds the start menu: about, settings, shop, dialogue
 * and daily gift panels, with buttons wired to components on the canvas or on the buttons
 * themselves. The panel arrays are handed over at the end, once every panel exists. EpisodesPanel
 * lays out two pages of level buttons and a lock on the second, and StoryScene and LogView build
 * one panel each.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static Make;

/// <summary>
/// The scenes outside the levels, built in code with the objects, tags, child order, field values
/// and button wiring that the scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names serve as the registered scene names, the level buttons' labels and the names the
    /// loaders and locks check.
    /// </summary>
    public const string FirstLevel = "E0101L01";
    public const string SecondLevel = "E0101L02";
    public const string Story = "E0101Story";

    public static void Register()
    {
        Engine.RegisterScene("Launch", Launch);
        Engine.RegisterScene("StartPanel", StartPanel);
        Engine.RegisterScene("EpisodesPanel", EpisodesPanel);
        Engine.RegisterScene(Story, StoryScene);
        Engine.RegisterScene("LogView", LogView);
        // The first level leads to the second and shows tutorials 0 and 1; the second leads to
        // "none" and shows none.
        Engine.RegisterScene(FirstLevel, () => Level.Build(SecondLevel, 0, 1));
        Engine.RegisterScene(SecondLevel, () => Level.Build("none"));
    }

    /// <summary>
    /// The object's name and tag are the same string, which lets others find a manager by tag, as
    /// EpisodesPanel does for LevelClearanceDataManager and Host.Show for PlayingDataManager.
    /// </summary>
    static T Manager<T>(string tag) where T : Component => Object(tag, null, tag).With<T>();

    /// <summary>
    /// The first scene: it loads the start menu; the persistent managers live here.
    /// </summary>
    static void Launch()
    {
        Object("LaunchScript").With<LaunchScript>();
        Manager<AdsManager>("AdsManager");
        Manager<LevelClearanceDataManager>("LevelClearanceDataManager");
        Manager<PlayingDataManager>("PlayingDataManager");
        // The player data manager starts with a new PlayerData.
        Manager<PlayerDataManager>("PlayerDataManager").pD = new PlayerData();
        Manager<DailyGiftManager>("DailyGiftManager");
        GiftsManager gifts = Manager<GiftsManager>("GiftsManager");
        // These six gifts set the amount each gift type gives, such as 50 coins or 5 diamonds.
        gifts.diamonds = Gift("Diamonds", 5);
        gifts.coins = Gift("Coins", 50);
        gifts.powerProtectorX = Gift("PowerProtectorX", 1);
        gifts.landmine = Gift("Landmine", 1);
        gifts.magicEscape = Gift("MagicEscape", 1);
        gifts.magicPotion = Gift("MagicPotion", 1);
        Manager<IAPManager>("IAPManager");
        // Host.Show reports the playing music by looking up this tag.
        GameObject music = Object("BackgroundMusic", null, "BackgroundMusic");
        music.With<BackgroundMusicContrller>();
        // The order BackgroundMusicContrller reads: show-up, menu, gameplay, success, fail.
        foreach (string track in new[] { "ShowUpMusic", "MenuMusic", "GamePlayMusic", "SuccessMusic", "FailMusic" })
        {
            Object(track, music).With<AudioSource>();
        }
    }

    static void StartPanel()
    {
        // Every script that switches the start menu's panels sits on the one canvas object.
        GameObject canvas = Object("Canvas");
        canvas.With<Canvas>();
        GeneralPanelActivation general = canvas.With<GeneralPanelActivation>();
        EpisodesScreenScript episodes = canvas.With<EpisodesScreenScript>();
        ScreenChanger screenChanger = canvas.With<ScreenChanger>();
        PanelActivationScript activation = canvas.With<PanelActivationScript>();
        BackButtonScript back = canvas.With<BackButtonScript>();
        FileDel fileDel = canvas.With<FileDel>();

        // Tagged MainPanel, and later listed in both panel arrays and handed to the activation and
        // back scripts.
        GameObject main = Object("MainPanel", canvas, "MainPanel");
        // With returns the FontSizeAdjustment, so GetComponent goes back to the Text to set its
        // size to 40.
        Text("Title", main, "Rabbit and the goblins").gameObject.With<FontSizeAdjustment>().GetComponent<Text>().fontSize = 40;
        // Play and Levels both lead to "EpisodesPanel", through different scripts.
        Button("PlayButton", main, () => episodes.LoadEpisodePanel("EpisodesPanel"));
        Button("LevelsButton", main, () => screenChanger.LoadScreen("EpisodesPanel"));
        Button settingsButton = Button("SettingsButton", main);
        // The button is made first, then the component is added to its own object and its method
        // becomes the listener.
        settingsButton.onClick.AddListener(settingsButton.gameObject.With<SettingButtonScript>().ShowSettingsPanel);
        Button shopButton = Button("ShopButton", main);
        shopButton.onClick.AddListener(shopButton.gameObject.With<ShoppingButtonScript>().ShowShoppingPanel);
        Button("QuitButton", main, back.ConfirmGameQuit);
        Button logButton = Button("ShowLogButton", main);
        logButton.onClick.AddListener(logButton.gameObject.With<ShowLogButton>().ShowLogWindow);
        Button("DeleteSavesButton", main, fileDel.DeleteFiles);

        // The about panel starts hidden; the About and back buttons switch between it and the main
        // panel through ShowPanel.
        GameObject about = Object("AboutPanel", canvas, null, false);
        Button("AboutButton", main, () => episodes.ShowPanel(about));
        Button("AboutBackButton", about, () => episodes.ShowPanel(main));
        GameObject slides = Object("Slides", about);
        slides.With<SlideEffectScript>(s =>
        {
            s.slideOne = Object("SlideOne", slides);
            s.slideOne.With<Animator>();
            s.slideTwo = Object("SlideTwo", slides);
            s.slideTwo.With<Animator>();
        });
        GameObject slideArea = Object("SlideArea", about);
        // The EventTrigger makes this a drag area, which Host's "drag SlideArea dx dy" command
        // needs.
        slideArea.With<EventTrigger>();
        // The slide area's parent panel is Slides, the object whose script holds the two slides.
        slideArea.With<SlideOneScript>(s => s.parentPanel = slides);
        GameObject info = Object("InfoDialog", about, null, false);
        // The info text is created inside the callback, so it is the dialog's first child.
        InfoDialogPanel infoPanel = info.With<InfoDialogPanel>(i => i.text = Text("InfoText", info));
        Button("InfoButton", about, () => infoPanel.ShowInfo("Reach the target room before a goblin reaches you."));
        Button("InfoCloseButton", info, infoPanel.RemoveInfo);

        GameObject settings = Object("SettingsPanel", canvas, "SettingsPanel", false);
        SavePlayerSettings save = settings.With<SavePlayerSettings>();
        // Host's set command finds these sliders by name: SoundSlider and MelodySlider.
        save.soundVolume = Object("SoundSlider", settings).With<Slider>();
        save.melodyVolume = Object("MelodySlider", settings).With<Slider>();
        Button("SaveSettingsButton", settings, save.SaveSettings);
        Button("CancelSettingsButton", settings, save.CancelOperation);

        GameObject shop = ShopPanel(canvas);

        GameObject dialogue = Object("DialoguePanel", canvas, "DialoguePanel", false);
        Text("DialogueText", dialogue);
        dialogue.With<DialoguePanelScript>(d =>
        {
            // The tick and cancel buttons get no listeners here; DialoguePanelScript holds them.
            d.tickButton = Button("TickButton", dialogue);
            d.cancelButton = Button("CancelButton", dialogue);
        });

        GameObject claim = Object("ClaimDailyGiftPanel", canvas, null, false);
        Button("WatchAdForGiftButton", claim, episodes.ShowRewardVideo);
        Button("CloseGiftPanelButton", claim, episodes.CloseDailyGiftPanel);
        // Child 0 holds the gift's image and amount, child 1 the opening animation.
        GameObject present = Object("PresentDailyGiftPanel", canvas, null, false);
        GameObject giftBox = Object("GiftBox", present, null, false);
        Image("GiftImage", giftBox);
        Text("GiftAmount", giftBox);
        Object("GiftAnimation", present).With<Animator>();
        Button("OpenGiftButton", present, episodes.OpenDailyGift);

        GameObject top = Object("TopPanel", canvas);
        top.With<TopPanel>(t =>
        {
            t.coins = Text("CoinsText", top);
            t.diamonds = Text("DiamondsText", top);
        });

        // Assigned last because they need every panel; the general set leaves out the about panel,
        // and the episodes set has only main and about.
        general.allPanels = new[] { main, settings, shop, dialogue };
        // Inactive until shown.
        general.loadingPanel = Object("LoadingPanel", canvas, null, false);
        episodes.allPanels = new[] { main, about };
        episodes.ClaimDailyGiftPanel = claim;
        episodes.PresentDailyGiftPanel = present;
        activation.StartScreenPanel = main;
        back.MainPanel = main;
    }

    /// <summary>
    /// The shop: panel 0 lists the assets, panel n sells asset n and shows how many are owned.
    /// </summary>
    static GameObject ShopPanel(GameObject canvas)
    {
        // The shop starts hidden and is tagged ShoppingPanel.
        GameObject shop = Object("ShoppingPanel", canvas, "ShoppingPanel", false);
        shop.With<Animator>();
        ShoppingPanelScript panels = shop.With<ShoppingPanelScript>();
        GameAssetIndicator indicator = shop.With<GameAssetIndicator>();
        PurchaseExecution purchase = shop.With<PurchaseExecution>();
        purchase.rabbitHappyFace = new Sprite("RabbitHappy");
        purchase.rabbitSadFace = new Sprite("RabbitSad");

        GameObject shopMain = Object("ShopMainPanel", shop);
        // The main panel is added first, so it is panel 0.
        panels.panels.Add(shopMain);
        // Each offer is the asset, the amount bought, the currency and the price; Diamonds has no
        // currency and is sold another way.
        var offers = new (string asset, int amount, string currency, int price)[]
        {
            ("Coins", 100, "Diamonds", 10),
            ("Diamonds", 0, null, 0),
            ("PowerProtectorX", 1, "Diamonds", 5),
            ("Landmine", 1, "Coins", 30),
            ("MagicEscape", 1, "Coins", 40),
            ("MagicPotion", 1, "Diamonds", 3)
        };
        foreach (var offer in offers)
        {
            // The count before the Add is the sub-panel's own index: Coins gets 1, Diamonds 2 and
            // MagicPotion 6, and each button's lambda keeps its own copy.
            int index = panels.panels.Count;
            GameObject sub = Object(offer.asset + "ShopPanel", shop, null, false);
            panels.panels.Add(sub);
            Button(offer.asset + "ShopButton", shopMain, () => panels.ShowPanel(index));
            // Names and sprites go in offer order, so entry i - 1 describes panel i.
            indicator.assetNames.Add(offer.asset);
            indicator.assetSprites.Add(new Sprite(offer.asset));
            // Diamonds get an ad button and three pack buttons instead of a buy button; continue
            // skips the rest.
            if (offer.currency == null)
            {
                Button byAd = Button("DiamondsByAdsButton", sub);
                byAd.onClick.AddListener(byAd.gameObject.With<DiamondsByAds>().ShowRewardedVideoAd);
                DiamondsPurchase packs = sub.With<DiamondsPurchase>();
                Button("Buy80DiamondsButton", sub, packs.BuyDiamonds80);
                Button("Buy250DiamondsButton", sub, packs.BuyDiamonds250);
                Button("Buy550DiamondsButton", sub, packs.BuyDiamonds550);
                continue;
            }
            Button buy = Button(offer.asset + "BuyButton", sub);
            AssetPurchaseButton item = buy.gameObject.With<AssetPurchaseButton>(a =>
            {
                a.assetName = offer.asset;
                a.amount = offer.amount;
                a.currency = offer.currency;
                // For Landmine this is 1 landmine for 30 coins.
                a.value = offer.price;
            });
            // The listener passes this button's own settings to the purchase script.
            buy.onClick.AddListener(() => purchase.RequestAssetPurchase(item));
        }
        Button("ShopBackButton", shop, panels.BackToMainPanel);

        // The asset indicator starts hidden and holds a text and an image.
        indicator.indicatorPanel = Object("AssetIndicator", shop, null, false);
        Text("AssetIndicatorText", indicator.indicatorPanel);
        Image("AssetIndicatorImage", indicator.indicatorPanel);

        // Child 1 is the rabbit's face, child 2 the message.
        purchase.dialogBox = Object("PurchaseDialog", shop, null, false);
        Text("PurchaseDialogTitle", purchase.dialogBox, "Shop");
        Image("PurchaseDialogFace", purchase.dialogBox);
        Text("PurchaseDialogText", purchase.dialogBox);
        // OK and cancel both call the shared PurchaseExecution on the shop.
        Button("PurchaseOkButton", purchase.dialogBox, purchase.OkClicked);
        Button("PurchaseCancelButton", purchase.dialogBox, purchase.CancleClicked);
        // The blocking screen starts hidden.
        purchase.blockingScreen = Object("BlockingScreen", shop, null, false);
        return shop;
    }

    static void EpisodesPanel()
    {
        GameObject canvas = Object("Canvas");
        canvas.With<Canvas>();
        LevelLoader loader = canvas.With<LevelLoader>();
        // The loading panel is a hidden child of this scene's canvas.
        loader.loadingPanel = Object("LoadingPanel", canvas, null, false);
        BackButtonEpisodes back = canvas.With<BackButtonEpisodes>();
        Button("BackButton", canvas, back.LoadStartScreen);

        GameObject levels = Object("EpisodeLevelsPanel", canvas);
        EpisodeLevelsPanel levelsPanel = levels.With<EpisodeLevelsPanel>();
        // The scroller's children are the pages, in the order made below.
        levelsPanel.hss = Object("LevelScroller", levels).With<HorizontalScrollSnap>();
        // The panel is told which level belongs to page two.
        levelsPanel.pageTwoLevel = SecondLevel;
        GameObject pageOne = Object("PageOne", levelsPanel.hss.gameObject);
        GameObject pageTwo = Object("PageTwo", levelsPanel.hss.gameObject);
        LevelButton(FirstLevel, pageOne, loader);
        Button("StoryButton", pageOne, () => loader.loadStory(Story));
        Button second = LevelButton(SecondLevel, pageTwo, loader);
        // Looks for the manager that Launch created; if none is found, the lock gets a null lcdm.
        GameObject manager = GameObject.FindGameObjectWithTag("LevelClearanceDataManager");
        // The lock on page two checks the second level and is given that level's button and its
        // own lock panel.
        Object("PageTwoLock", pageTwo).With<EpisodeLock>(l =>
        {
            l.checkLevel = SecondLevel;
            l.LockPanel = Image("PageTwoLockPanel", pageTwo).gameObject;
            l.lcdm = manager == null ? null : manager.GetComponent<LevelClearanceDataManager>();
            l.levelButton = second;
        });
    }

    /// <summary>
    /// A level's button: child 2 is its lock image.
    /// </summary>
    static Button LevelButton(string level, GameObject page, LevelLoader loader)
    {
        // Each button loads its level by name through the loader, after a rewarded video as the
        // method's name says.
        Button button = Button(level + "Button", page, () => loader.LoadLevelAfterRewardedVideo(level));
        button.gameObject.With<EpisodeLevelButton>(b => b.levelName = level);
        // The label, stars and lock are made in that order, so the lock is child 2.
        Text(level + "Label", button.gameObject, level);
        Image(level + "Stars", button.gameObject);
        Image(level + "Lock", button.gameObject);
        return button;
    }

    static void StoryScene()
    {
        GameObject canvas = Object("Canvas");
        canvas.With<Canvas>();
        GameObject panel = Object("StoryPanel", canvas);
        panel.With<Animator>();
        // The loader's loading panel is a hidden child of the canvas, not of the story panel.
        panel.With<LevelLoader>(l => l.loadingPanel = Object("LoadingPanel", canvas, null, false));
        StoryPanel story = panel.With<StoryPanel>();
        story.leftImage = Image("LeftImage", panel);
        story.rightImage = Image("RightImage", panel);
        story.dialogText = Text("DialogText", panel);
        // After the story the game goes to the first level.
        story.levelToMove = FirstLevel;
        // Three frames, the rabbit and goblin taking turns.
        story.storyFrames = new[]
        {
            Frame(true, "The goblins took the carrots to their castle!"),
            Frame(false, "Nobody passes our gates without a key."),
            Frame(true, "Then I will find the keys.")
        };
        Button("NextButton", panel, story.NextButtonClicked);
        Button("SkipButton", panel, story.SkipButtonClicked);
    }

    static StoryFrame Frame(bool rabbitSpeaks, string dialog)
    {
        // The rabbit is always on the left and the goblin on the right; the speaker gets the
        // talking sprite. Frame(false, ...) gives "Rabbit" left and "GoblinTalking" right.
        return new StoryFrame
        {
            leftSpeaking = rabbitSpeaks,
            rightSpeaking = !rabbitSpeaks,
            Dialog = dialog,
            leftImage = new Sprite(rabbitSpeaks ? "RabbitTalking" : "Rabbit"),
            rightImage = new Sprite(rabbitSpeaks ? "Goblin" : "GoblinTalking")
        };
    }

    static void LogView()
    {
        GameObject canvas = Object("Canvas");
        canvas.With<Canvas>();
        GameObject log = Object("LogLoad", canvas);
        // The log text is created inside the callback as LogLoad's child.
        log.With<LogLoad>(l => l.logMsg = Text("LogText", log));
    }
}
