/*
 * Drives the menu, shop, gift, story and log scenes through clicks, keys, slider sets and waits,
 * and checks the panels shown, the saved values and the log. Start gives each test a fresh save
 * folder, and Restart reruns the game on the same folder. Tests that restart therefore check what
 * was written to disk rather than what is still in memory. Some tests skip the UI to plant state,
 * such as a saved clearance, an old play date or a store purchase, and then check how the screens
 * react.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static Game;

/// <summary>
/// The jobs outside the levels, played through the example's scenes as a player would.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Tags of the objects that persist across scenes. Launch expects exactly one object per tag.
    /// </summary>
    static readonly string[] Managers = { "AdsManager", "LevelClearanceDataManager", "PlayingDataManager", "PlayerDataManager", "DailyGiftManager", "GiftsManager", "IAPManager", "BackgroundMusic" };

    [Fact]
    public void Launch()
    {
        Start();
        // The objects found at first start are kept for comparison with those after a relaunch.
        GameObject[] first = Managers.Select(GameObject.FindWithTag).ToArray();

        Assert.Equal("StartPanel", Engine.activeScene);
        Assert.True(Get<AudioSource>("ShowUpMusic").isPlaying);
        Assert.False(Get<AudioSource>("MenuMusic").isPlaying);
        Do("wait 1.6");
        // The show-up music plays first, and the menu music has started within 1.6 s.
        Assert.True(Get<AudioSource>("MenuMusic").isPlaying);

        Engine.LoadScene("Launch");
        Do("wait 0.2");
        Assert.Equal("StartPanel", Engine.activeScene);
        Assert.All(Managers, tag => Assert.Single(GameObject.FindGameObjectsWithTag(tag)));
        // Reloading the launch scene returns to the start panel with the same manager objects, not
        // fresh copies.
        Assert.Equal(first, Managers.Select(GameObject.FindWithTag));
        NoErrors();
    }

    [Fact]
    public void Menu_panels()
    {
        Start();
        Do("click SettingsButton");
        // Settings and shop open over the main panel, while About replaces it.
        Assert.True(Active("SettingsPanel") && Active("MainPanel"));
        Do("click CancelSettingsButton", "click ShopButton");
        Assert.False(Active("SettingsPanel"));
        Assert.True(Active("ShoppingPanel") && Active("MainPanel"));
        Do("click ShopBackButton", "click AboutButton");
        Assert.False(Active("ShoppingPanel"));
        Assert.True(Active("AboutPanel"));
        Assert.False(Active("MainPanel"));
        Do("click AboutBackButton");
        Assert.True(Active("MainPanel"));

        // Clicking through Engine and checking before any wait catches the loading panel. After
        // 0.1 s the episodes scene is active.
        Engine.Click(Find("PlayButton"));
        Assert.True(Active("LoadingPanel"));
        Do("wait 0.1");
        Assert.Equal("EpisodesPanel", Engine.activeScene);
        NoErrors();
    }

    [Fact]
    public void Settings()
    {
        Start();
        Do("click SettingsButton", "set SoundSlider 0.3", "set MelodySlider 0.7", "click SaveSettingsButton");
        // Saving stores SoundVolume in PlayerPrefs and applies the melody value to the menu music
        // at once.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(0.7f, Get<AudioSource>("MenuMusic").volume);

        Do("click SettingsButton", "set SoundSlider 0.9", "click CancelSettingsButton");
        // Cancel puts the slider back to the last saved 0.3.
        Assert.Equal(0.3f, Get<Slider>("SoundSlider").value);

        // After a restart the sliders load the saved values.
        Restart();
        Do("click SettingsButton");
        Assert.Equal(0.3f, Get<Slider>("SoundSlider").value);
        Assert.Equal(0.7f, Get<Slider>("MelodySlider").value);
        NoErrors();
    }

    [Fact]
    public void Music_volumes_default_to_one_only_when_neither_is_saved()
    {
        Start();
        Assert.Equal(1f, PlayerPrefs.GetFloat("MelodyVolume"));
        // A prefs file holding only the melody key is written. After the restart the saved 0.2 is
        // kept rather than reset to 1.
        File.WriteAllLines(System.IO.Path.Combine(Folder, "PlayerPrefs.txt"), new[] { "MelodyVolume=0.2" });

        Restart();

        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MelodyVolume"));
    }

    [Fact]
    public void Quit_dialog()
    {
        Start();
        Do("click QuitButton");
        Assert.True(Active("DialoguePanel"));
        Assert.False(Active("MainPanel"));
        Assert.Equal("Do you want to quit game", Get<Text>("DialogueText").text);
        Do("click CancelButton");
        Assert.True(Active("MainPanel"));
        // Escape opens the quit dialog and a second escape closes it. Neither requests quit; only
        // TickButton does.
        Do("key escape");
        Assert.True(Active("DialoguePanel"));
        Do("key escape");
        Assert.True(Active("MainPanel"));
        Assert.False(Engine.quitRequested);

        Do("click QuitButton", "click TickButton");
        Assert.True(Engine.quitRequested);
        NoErrors();
    }

    [Fact]
    public void Daily_gift()
    {
        Start();
        Assert.True(Active("ClaimDailyGiftPanel"));
        Do("click WatchAdForGiftButton");
        Assert.False(Active("ClaimDailyGiftPanel"));
        Assert.True(Active("PresentDailyGiftPanel"));
        string[] powerUps = { "PowerProtectorX", "Landmine", "MagicEscape", "MagicPotion" };
        int given = powerUps.Sum(Asset);
        // The ad gift totals one or two power-ups, and the amount text shows that total.
        Assert.InRange(given, 1, 2);
        Assert.Equal(given + " x", Get<Text>("GiftAmount").text);

        Do("click OpenGiftButton");
        Assert.Contains("openGift", Get<Animator>("GiftAnimation").Triggers);
        Assert.True(Active("GiftBox"));
        Do("wait 3.1");
        Assert.False(Active("PresentDailyGiftPanel"));

        Restart();
        // Restarting on the same saves neither offers the gift again nor pays it twice.
        Assert.False(Active("ClaimDailyGiftPanel"));
        Assert.Equal(given, powerUps.Sum(Asset));
        NoErrors();
    }

    [Fact]
    public void Play_day_streak()
    {
        Start();
        PlayerDataManager players = Tagged<PlayerDataManager>("PlayerDataManager");
        Assert.Equal(0, players.GetPlayerData().daysInRow);
        // Rewrites the last play date and the streak, saves and restarts, then fetches the new
        // manager, because the restart replaces the old one.
        void LastPlayed(int daysAgo, int daysInRow)
        {
            PlayerData data = players.GetPlayerData();
            data.lastPlayed = DateTime.Now.AddDays(-daysAgo);
            data.daysInRow = daysInRow;
            players.SavePlayerData(data);
            Restart();
            players = Tagged<PlayerDataManager>("PlayerDataManager");
        }

        LastPlayed(1, 3);
        PlayerData next = players.GetPlayerData();
        // Last played yesterday with a streak of 3: the restart raises it to 4, keeps yesterday as
        // the previous date and stamps today.
        Assert.Equal(4, next.daysInRow);
        Assert.Equal(DateTime.Today.AddDays(-1), next.prevLastPlayed.Date);
        Assert.Equal(DateTime.Today, next.lastPlayed.Date);

        Restart();
        // A second start on the same day leaves the streak at 4.
        Assert.Equal(4, Tagged<PlayerDataManager>("PlayerDataManager").GetPlayerData().daysInRow);

        LastPlayed(3, 4);
        // A gap of three days resets the streak to 0.
        Assert.Equal(0, players.GetPlayerData().daysInRow);
    }

    [Fact]
    public void Shop()
    {
        Start();
        // Two rewarded ads give 10 diamonds. The shop panels' hide animation takes 0.7 s, hence
        // the waits.
        Do("click ShopButton", "click DiamondsShopButton", "wait 0.7", "click DiamondsByAdsButton", "click DiamondsByAdsButton");
        Do("click ShopBackButton", "wait 0.7", "click PowerProtectorXShopButton");
        Assert.True(Active("ShopMainPanel") && Get<Animator>("ShoppingPanel").GetBool("hidePanel"));
        Do("wait 0.7");
        Assert.False(Active("ShopMainPanel"));
        Assert.True(Active("PowerProtectorXShopPanel"));
        Assert.Equal("You have 0 X ", Get<Text>("AssetIndicatorText").text);

        Do("click PowerProtectorXBuyButton");
        Assert.Equal("Confirm Purchase", Get<Text>("PurchaseDialogText").text);
        Assert.Equal(0, Asset("PowerProtectorX"));
        Do("click PurchaseOkButton");
        // Buying one PowerProtectorX takes the 10 diamonds down to 5.
        Assert.Equal(1, Asset("PowerProtectorX"));
        Assert.Equal(5, Asset("Diamonds"));

        Do("wait 0.7", "click LandmineShopButton", "wait 0.7", "click LandmineBuyButton");
        // With no coins, the landmine purchase is refused with the sad face, and no asset changes.
        Assert.Equal("Sorry !!!", Get<Text>("PurchaseDialogText").text);
        Assert.Equal("RabbitSad", Get<Image>("PurchaseDialogFace").sprite.name);
        Do("click PurchaseOkButton");
        Assert.Equal(0, Asset("Landmine"));
        Assert.Equal(0, Asset("Coins"));

        Do("wait 0.7", "click ShopBackButton");
        Assert.False(Active("ShoppingPanel"));
        NoErrors();
    }

    [Fact]
    public void A_failed_request_does_not_apply_the_purchase_stored_before_it()
    {
        Start();
        // One ad gives 5 diamonds. The potion purchase is then cancelled, and a coins purchase is
        // confirmed.
        Do("click ShopButton", "click DiamondsShopButton", "wait 0.7", "click DiamondsByAdsButton", "click ShopBackButton", "wait 0.7");
        Do("click MagicPotionShopButton", "wait 0.7", "click MagicPotionBuyButton", "click PurchaseCancelButton");
        Do("click ShopBackButton", "wait 0.7", "click CoinsShopButton", "wait 0.7", "click CoinsBuyButton", "click PurchaseOkButton");

        // Neither the cancelled potion nor the coins are applied, and the 5 diamonds stay.
        Assert.Equal(0, Asset("MagicPotion"));
        Assert.Equal(0, Asset("Coins"));
        Assert.Equal(5, Asset("Diamonds"));
    }

    [Fact]
    public void Diamonds_by_ad()
    {
        Start();
        Do("click ShopButton", "click DiamondsShopButton", "wait 0.7", "click DiamondsByAdsButton");
        Assert.True(Logged("Advertisement shown: rewardedVideo"));
        Assert.Equal(5, Asset("Diamonds"));
        NoErrors();
    }

    [Fact]
    public void Diamonds_by_purchase()
    {
        Start();
        Do("click ShopButton", "click DiamondsShopButton", "wait 0.7", "click Buy80DiamondsButton");
        Assert.Equal(0, Asset("Diamonds"));
        // The log file is opened with read-write sharing because the game keeps its own writer
        // open on it.
        using (StreamReader log = new StreamReader(new FileStream(System.IO.Path.Combine(Folder, "MyLog.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
        {
            // The store button fails here, so no diamonds are added.
            Assert.Contains("OnPurchaseFailed: FAIL. Product: 'diamonds80'", log.ReadToEnd());
        }

        IAPManager store = Tagged<IAPManager>("IAPManager");
        store.ProcessPurchase(new PurchaseEventArgs(new Product("diamonds80", ProductType.Consumable)));
        store.ProcessPurchase(new PurchaseEventArgs(new Product("diamonds250", ProductType.Consumable)));
        store.ProcessPurchase(new PurchaseEventArgs(new Product("diamonds550", ProductType.Consumable)));
        // Feeding the three products to ProcessPurchase directly adds 80 + 250 + 550 = 880
        // diamonds.
        Assert.Equal(880, Asset("Diamonds"));
        NoErrors();
    }

    [Fact]
    public void Asset_counts()
    {
        Start();
        Do("click ShopButton", "click DiamondsShopButton", "wait 0.7", "click DiamondsByAdsButton");
        // The diamond counter shows the 5 from the ad and still shows it after a restart.
        Assert.Equal("5", Get<Text>("DiamondsText").text);
        Assert.Equal("0", Get<Text>("CoinsText").text);

        Restart();
        Assert.Equal("5", Get<Text>("DiamondsText").text);
        NoErrors();
    }

    [Fact]
    public void Playing_data_adds_deducts_gifts_and_reads_back_the_saved_assets()
    {
        Start();
        PlayingDataManager assets = Tagged<PlayingDataManager>("PlayingDataManager");
        assets.AddAsset("Coins", 5);
        assets.AddAsset("Coins", 3);
        assets.DeductAsset("Coins", 2);
        assets.AddGift(Make.Gift("Landmine", 2));
        // 5 + 3 - 2 = 6 coins, kept in one entry, and the landmine gift of 2 is saved alongside
        // them.
        Assert.Equal(6, Asset("Coins"));
        Assert.Single(assets.playingData.gameAssets, a => a.asset == "Coins");

        Restart();
        Assert.Equal(6, Asset("Coins"));
        Assert.Equal(2, Asset("Landmine"));
    }

    [Fact]
    public void Episodes_screen()
    {
        Start();
        Do("click PlayButton");
        Assert.True(Get<Button>("E0101L01Button").enabled);
        Assert.False(Active("E0101L01Lock"));
        Assert.False(Get<Button>("E0101L02Button").enabled);
        // On a new save only level one is open. Level two and the second page are locked, and the
        // scroller starts on screen 0.
        Assert.True(Active("E0101L02Lock") && Active("PageTwoLockPanel"));
        Assert.Equal(0, Get<HorizontalScrollSnap>("LevelScroller").StartingScreen);

        LevelClearanceDataManager levels = Tagged<LevelClearanceDataManager>("LevelClearanceDataManager");
        LevelClearanceData data = levels.GetLevelClearanceData();
        // Saving an entry for the second level, even a blank one, unlocks it and makes the
        // scroller start on its page.
        data.levelClearances.Add(Scenes.SecondLevel, new LevelClearance());
        levels.SaveLevelClearanceData(data);
        Do("key escape", "click PlayButton");
        Assert.True(Get<Button>("E0101L02Button").enabled);
        Assert.False(Active("PageTwoLockPanel"));
        Assert.Equal(1, Get<HorizontalScrollSnap>("LevelScroller").StartingScreen);

        Do("key escape");
        Assert.Equal("StartPanel", Engine.activeScene);
        NoErrors();
    }

    [Fact]
    public void Level_load_with_ads()
    {
        Start();
        Do("click PlayButton", "click E0101L01Button");
        // The first level load shows one rewarded ad, and reloading from the pause menu shows no
        // second one.
        Assert.Equal(1, Engine.log.Count(l => l == "Advertisement shown: rewardedVideo"));
        Assert.Equal(Scenes.FirstLevel, Engine.activeScene);

        Do("click TutorialOkButton", "click TutorialOkButton", "click PauseButton", "click PauseMenuButton", "click E0101L01Button");
        Assert.Equal(Scenes.FirstLevel, Engine.activeScene);
        Assert.Equal(1, Engine.log.Count(l => l == "Advertisement shown: rewardedVideo"));

        // Loads counted: 2 so far; the fourth after a failure makes a video due at level start.
        Do("click TutorialOkButton", "click TutorialOkButton", "click PauseButton", "click RestartButton");
        Assert.False(Logged("Advertisement shown: video"));
        Do("click TutorialOkButton", "click TutorialOkButton", "click PauseButton", "click RestartButton");
        // The second restart brings exactly one interstitial video.
        Assert.Equal(1, Engine.log.Count(l => l == "Advertisement shown: video"));
        NoErrors();
    }

    [Fact]
    public void Story()
    {
        Start();
        Do("click PlayButton", "click StoryButton");
        Assert.Equal(Scenes.Story, Engine.activeScene);
        // The story opens with the rabbit speaking on the left and switches to the right speaker
        // on Next. Two more Next clicks start the first level.
        Assert.Equal("The goblins took the carrots to their castle!", Get<Text>("DialogText").text);
        Assert.Equal("RabbitTalking", Get<Image>("LeftImage").sprite.name);
        Assert.True(Get<Animator>("StoryPanel").GetBool("leftSpeaking"));
        Do("click NextButton");
        Assert.Equal("Nobody passes our gates without a key.", Get<Text>("DialogText").text);
        Assert.True(Get<Animator>("StoryPanel").GetBool("rightSpeaking"));
        Do("click NextButton", "click NextButton");
        Assert.Equal(Scenes.FirstLevel, Engine.activeScene);

        Engine.LoadScene(Scenes.Story);
        // Skip leaves the story for the first level.
        Do("wait 0.1", "click SkipButton");
        Assert.Equal(Scenes.FirstLevel, Engine.activeScene);
        NoErrors();
    }

    [Fact]
    public void Log()
    {
        Start();
        Do("click ShowLogButton");
        Assert.Equal("LogView", Engine.activeScene);
        // The log view lists the save files, including dailyGift.dat.
        Assert.Contains("dailyGift.dat", Get<Text>("LogText").text);
        Do("key escape");
        Assert.Equal("StartPanel", Engine.activeScene);
        NoErrors();
    }

    [Fact]
    public void Delete_saves()
    {
        Start();
        Do("click WatchAdForGiftButton");
        string[] files = { "dailyGift.dat", "playerData.dat", "playingData.dat" };
        // Claiming the daily gift writes all three save files, and the delete button removes them.
        Assert.All(files, f => Assert.True(File.Exists(System.IO.Path.Combine(Folder, f))));
        Do("click DeleteSavesButton");
        Assert.All(files, f => Assert.False(File.Exists(System.IO.Path.Combine(Folder, f))));
        NoErrors();
    }
}
