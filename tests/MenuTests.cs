/*
 * Drives the main menu scene through waits and button clicks. It checks which panels show, the
 * menu's character and map indices, saved preferences, and output lines for analytics, sign-in,
 * ads, store answers and opened pages. Each test opens scene 0 with preference strings that seed
 * coins, unlocks and current choices. Most tests wait 3 seconds first so loading is over before
 * any click. The purchase test sets the static AndroidInAppPurchases.paid flag and clears it in
 * finally, so it can't leak into later tests.
 */
using GSSAndroidInApp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests {
    /// <summary>
    /// Looks up the menu script on its named object anew each time it is read.
    /// </summary>
    static MainMenuScreen Menu => Find<MainMenuScreen>("Main Menu Screen");

    /// <summary>
    /// A button counts as clickable when its interactable flag is set; a locked choice clears it.
    /// </summary>
    static bool Clickable(string button) => Find<Button>(button).interactable;

    [Fact]
    public void MenuOpensWithSavedChoicesBehindLoadingThenSignsInAndShowsAd() {
        // Loading still covers the canvas at 2.1 seconds and is gone by 3. The saved choices then
        // show, and character 0 and map 0 are written as unlocked even though they were never
        // seeded.
        Open(0, "CurrentCharacter=2", "CurrentMap=1", "TotalCoins=1234");
        var output = Do("wait 2.1");
        Assert.Contains("Analytics screen: MainMenu", output);
        Assert.Contains("sign-in tried", output);
        Assert.True(Shown("Loading"));
        Assert.False(Shown("Canvas"));
        output = Do("wait 0.9");
        Assert.Contains("Ad shown: Chartboost", output);
        Assert.False(Shown("Loading"));
        Assert.True(Shown("Character 2") && Shown("Map 1") && Shown("RemoveAdsPanel"));
        Assert.Equal("1234", Find<Text>("Total Coins").text);
        Assert.Equal(1, PlayerPrefs.GetInt("Character0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Map0"));
    }

    [Fact]
    public void WithAdsRemovedNoAdIsShown() {
        Open(0, "ShowAds=0");
        var output = Do("wait 3");
        Assert.False(Shown("RemoveAdsPanel"));
        var T = ItemType.Train;
        // With ShowAds at 0, neither the menu nor a crashed run with a pause and resume prints any
        // ad line.
        Map(Free, new[] { T, T, T }, Free, "ShowAds=0");
        output += Do("wait 0.5", "click PauseGame", "click PauseGame", "wait 3");
        Assert.Equal(Game.GameState.GameOver, Game.gameState);
        Assert.DoesNotContain("Ad shown", output);
    }

    [Fact]
    public void SnowballsComeAt9AndAHalfSecondsThenEvery4Point7AndGo3SecondsLater() {
        Open(0);
        // The first snowball appears between 9.4 and 9.6 seconds and is gone 3 seconds later. The
        // next one is back by about 14.3.
        Do("wait 9.4");
        Assert.False(Shown("Snowball(Clone)"));
        Do("wait 0.2");
        Assert.True(Shown("Snowball(Clone)"));
        Do("wait 3");
        Assert.False(Shown("Snowball(Clone)"));
        Do("wait 1.7");
        Assert.True(Shown("Snowball(Clone)"));
    }

    [Fact]
    public void PanelsGoForwardAndBack() {
        Open(0);
        // Selecting a level saves character 0 as current. Each back button returns exactly one
        // panel.
        Do("wait 3", "click PlayButtonClicked");
        Assert.True(Shown("Character Select Panel") && !Shown("Main Menu Panel"));
        Do("click SelectLevelButton");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentCharacter", -1));
        Assert.True(Shown("Map Select Panel") && !Shown("Character Select Panel") && !Shown("Character 0"));
        Do("click BackButtonMapSelect");
        Assert.True(Shown("Character Select Panel") && Shown("Character 0"));
        Do("click BackButtonCharacterSelect");
        Assert.True(Shown("Main Menu Panel") && !Shown("Character Select Panel"));
    }

    [Fact]
    public void CharactersWrapAndALockedOneCannotBeSelected() {
        Open(0, "Character1=1");
        // Previous from character 0 wraps to 2, which is locked because only Character1 is seeded,
        // so its select button is disabled.
        Do("wait 3", "click PlayButtonClicked", "click PreviousCharacter");
        Assert.Equal(2, Menu.currentCharacterNumber);
        Assert.True(Shown("Character 2") && !Shown("Character 0"));
        Assert.True(Shown("Character Locked") && Shown("UnlockCharacterPanel"));
        Assert.False(Clickable("SelectLevelButton"));
        Assert.NotNull(Host.Run("click SelectLevelButton"));
        // Two Next clicks wrap from 2 through 0 to 1, which is unlocked, so the lock marks go
        // away.
        Do("click NextCharacter", "click NextCharacter");
        Assert.Equal(1, Menu.currentCharacterNumber);
        Assert.True(Clickable("SelectLevelButton") && !Shown("Character Locked") && !Shown("UnlockCharacterPanel"));
    }

    [Fact]
    public void MapsWrapAndALockedOneCannotBeStarted() {
        Open(0);
        // Map 1 starts locked. Next wraps from 1 to 0, and Previous wraps from 0 back to 1, then
        // on to the playable map 0.
        Do("wait 3", "click PlayButtonClicked", "click SelectLevelButton", "click NextMap");
        Assert.Equal(1, Menu.currentMapNumber);
        Assert.True(Shown("Map 1") && Shown("Map Locked") && Shown("UnlockMapPanel"));
        Assert.False(Clickable("StartButton"));
        Do("click NextMap");
        Assert.Equal(0, Menu.currentMapNumber);
        Do("click PreviousMap");
        Assert.Equal(1, Menu.currentMapNumber);
        Do("click PreviousMap");
        Assert.True(Clickable("StartButton") && !Shown("Map Locked"));
    }

    [Fact]
    public void UnlockingACharacterCosts3000OrOpensTheCantAffordPanel() {
        Open(0, "TotalCoins=3500");
        // 3500 coins unlock character 1 for 3000, leaving 500. Character 2 then costs more than is
        // left, so its flag stays 0 and the can't-afford panel opens instead.
        Do("wait 3", "click PlayButtonClicked", "click NextCharacter", "click UnlockCharacterPanel", "click UnlockCharacter");
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Character1"));
        Assert.Equal("500", Find<Text>("Total Coins").text);
        Assert.True(Clickable("SelectLevelButton") && !Shown("Unlock Character Panel") && !Shown("Character Locked"));
        Do("click NextCharacter", "click UnlockCharacterPanel", "click UnlockCharacter");
        Assert.Equal(0, PlayerPrefs.GetInt("Character2"));
        Assert.Equal(500, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shown("Cant Unlock Character Panel") && !Shown("Unlock Character Panel"));
        Assert.False(Clickable("SelectLevelButton"));
    }

    [Fact]
    public void UnlockingAMapCosts2000OrOpensTheCantAffordPanel() {
        Open(0, "TotalCoins=2000");
        // Exactly 2000 coins buy map 1, leaving 0, while 1999 fall short, so the price check
        // includes the exact amount.
        Do("wait 3", "click PlayButtonClicked", "click SelectLevelButton", "click NextMap", "click UnlockMapPanel", "click UnlockMap");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Map1"));
        Assert.True(Clickable("StartButton") && !Shown("Map Locked"));
        Open(0, "TotalCoins=1999");
        Do("wait 3", "click PlayButtonClicked", "click SelectLevelButton", "click NextMap", "click UnlockMapPanel", "click UnlockMap");
        Assert.Equal(0, PlayerPrefs.GetInt("Map1"));
        Assert.True(Shown("Cant Unlock Map Panel") && !Clickable("StartButton"));
    }

    [Fact]
    public void RemovingAdsCosts5000AndHidesTheButton() {
        Open(0, "TotalCoins=5000");
        // 5000 coins exactly pay for removing ads; ShowAds becomes 0 and the balance 0.
        Do("wait 3", "click RemoveAdsPanel", "click RemoveAds");
        Assert.Equal(0, PlayerPrefs.GetInt("ShowAds", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Assert.False(Shown("RemoveAdsPanel") || Shown("Remove Ads Panel"));
    }

    [Fact]
    public void CantAffordPanelsLeadToTheShopAndBack() {
        Open(0, "TotalCoins=4999");
        // 4999 coins fall one short, so ShowAds keeps its default 1 and the can't-afford panel
        // offers the shop.
        Do("wait 3", "click RemoveAdsPanel", "click RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt("ShowAds", 1));
        Assert.True(Shown("Cant Remove Ads Panel") && Shown("RemoveAdsPanel"));
        Do("click BuyPanelButton");
        Assert.True(Shown("Buy Panel") && !Shown("Cant Remove Ads Panel"));
        Do("click BuyPanelBackButton");
        Assert.False(Shown("Buy Panel"));
        Do("click RemoveAdsPanel", "click RemoveAds", "click CantUnlockPanelBackButton");
        Assert.False(Shown("Cant Remove Ads Panel"));
    }

    [Fact]
    public void CoinPacksAreUnpaidUntilTheStoreAnswersPaid() {
        Open(0, "TotalCoins=1");
        Do("wait 3", "click RemoveAdsPanel", "click RemoveAds", "click BuyPanelButton");
        // While the store answers unpaid, each pack only prints a not-paid line, and the balance
        // stays at 1.
        var output = Do("click BuyCoins3000", "click BuyCoins5000", "click BuyCoins10000", "click BuyCoins3000DUMMY");
        Assert.Contains("Store: com.ng.train.subway.run.10000 not paid", output);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(Shown("Buy Panel"));
        AndroidInAppPurchases.paid = true;
        try {
            // Once paid, each pack adds to the running total and closes the buy panel: 1 + 3000 =
            // 3001, + 5000 = 8001, + 10000 = 18001, and the dummy pack adds 3000 more for 21001.
            foreach (var (button, coins) in new[] { ("BuyCoins3000", 3001), ("BuyCoins5000", 8001), ("BuyCoins10000", 18001), ("BuyCoins3000DUMMY", 21001) }) {
                Menu.BuyPanelButton();
                Do("click " + button);
                Assert.Equal(coins, PlayerPrefs.GetInt("TotalCoins"));
                Assert.Equal(coins.ToString(), Find<Text>("Total Coins").text);
                Assert.False(Shown("Buy Panel"));
            }
        } finally {
            AndroidInAppPurchases.paid = false;
        }
    }

    [Fact]
    public void StartSavesTheMapHidesTheCanvasAndLoadsItsScene() {
        Open(0, "Map1=1");
        Do("wait 3", "click PlayButtonClicked", "click SelectLevelButton", "click NextMap");
        // Start saves map 1 as current and swaps the canvas for the loading screen. Within 0.02
        // seconds scene 2 is loaded.
        Menu.StartButton();
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentMap"));
        Assert.False(Shown("Canvas"));
        Assert.True(Shown("Loading"));
        Do("wait 0.02");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MoreAndRateOpenTheStorePages() {
        Open(0);
        // More and Rate each print an open-URL line for their store page.
        var output = Do("wait 3", "click More", "click Rate");
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example+Studio", output);
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.game", output);
    }
}
