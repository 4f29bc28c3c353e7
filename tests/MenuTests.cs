/*
 * Covers the menus around the levels: the launch screen and its consent popup, the main menu
 * buttons, the timed story pages, the map, the store and its purchases, the in-level button row,
 * the back key, the congratulations popup and the menu stack. Each test starts with the main menu
 * open under the consent popup, so tests that need the main menu first call Consent. Outcomes are
 * read from the engine log, from which named objects Find still sees, from sprite names and from
 * the progress strings. A purchase changes nothing unless UnityPurchasing.ApproveNextPurchase is
 * called before it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using GS = GameManager.GameState;

public class MenuTests : GameTest
{
    /// <summary>
    /// Accept must come before Ok: Program.Click returns false and logs the button as not
    /// interactable when Ok is pressed first.
    /// </summary>
    static void Consent()
    {
        Assert.True(Program.Click("AcceptBtn"));
        Assert.True(Program.Click("OkBtn"));
    }

    /// <summary>
    /// Runs one frame after the key press so that the game reacts to it before the next assertion.
    /// </summary>
    static void Back()
    {
        Engine.PressKey(KeyCode.Escape);
        Engine.Frame();
    }

    /// <summary>
    /// Name of the sprite on the object's Image, which tells on and off or locked and unlocked
    /// icons apart.
    /// </summary>
    static string Sprite(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    static string Typed()
    {
        return Find("StoryText").GetComponent<Text>().text;
    }

    /// <summary>
    /// True only when all three audio sources are muted.
    /// </summary>
    static bool Muted()
    {
        SoundManager s = SoundManager.Instance;
        return s.BGM.mute && s.oneshot.mute && s.otherLoop.mute;
    }

    [Fact]
    public void LaunchOpensMainMenuMusicIconsAndConsent()
    {
        // At launch the main menu opens and music starts, then the consent popup opens over it and
        // becomes the current state.
        Assert.True(Logged("state: MainMenu") && Logged("sound: bgm on BGM"));
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.NotNull(Find("GDPRPopup(Clone)"));
        Assert.Equal(GS.GDPRPopup, Game.currentState);
        Wait(1f);
        // The more-apps icon cycles: after one second the second icon has replaced the first, and
        // half a second later the third replaces the second.
        Assert.True(Find("MoreAppsIcon1") == null && Find("MoreAppsIcon2") != null);
        Wait(0.5f);
        Assert.True(Find("MoreAppsIcon2") == null && Find("MoreAppsIcon3") != null);
        // Reopening the main menu after the stored sound setting is set to off shows the off icon
        // and mutes the music.
        Stats.IsSoundOn = "False";
        Open(GS.MainMenu);
        Assert.Equal("soundOff", Sprite("SoundBtn"));
        Assert.True(SoundManager.Instance.BGM.mute);
    }

    [Fact]
    public void ConsentAcceptThenOkStartsAdsAndCloses()
    {
        // Ok before Accept changes nothing: first play stays 0, ads are not initialized and the
        // popup stays open.
        Assert.False(Program.Click("OkBtn"));
        Assert.True(Logged("not interactable: OkBtn"));
        Assert.Equal(0, Stats.IsFirstPlay);
        Assert.False(Logged("ads: initialize, consent True"));
        Assert.NotNull(Find("GDPRPopup(Clone)"));
        // The privacy policy button only opens a page, which shows as an open url line in the log.
        Do("GDPRPopup", "PrivayPolicyBtnCallBack");
        Assert.True(Logged("open url: https://www.studio.example/privacy.html"));
        Assert.True(Program.Click("AcceptBtn"));
        // A second click on Accept returns false, so the button stops being interactable after the
        // first click.
        Assert.False(Program.Click("AcceptBtn"));
        Assert.True(Program.Click("OkBtn"));
        // Ok after Accept marks the first play, starts ads with consent, and closes the popup back
        // to the main menu.
        Assert.Equal(1, Stats.IsFirstPlay);
        Assert.True(Logged("ads: initialize, consent True"));
        Assert.Null(Find("GDPRPopup(Clone)"));
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.Equal(GS.MainMenu, Game.currentState);
    }

    [Fact]
    public void WithdrawConsentNoClosesYesReopens()
    {
        Consent();
        Do("MainMenu", "WithDrawConsentBtnCallBack");
        Assert.Equal(GS.OptOutPopup, Game.currentState);
        // No closes the opt-out popup and returns to the main menu.
        Do("OptOutPopup", "NoBtnCallBack");
        Assert.Null(Find("OptOutPopup(Clone)"));
        Assert.Equal(GS.MainMenu, Game.currentState);
        Do("MainMenu", "WithDrawConsentBtnCallBack");
        // Yes resets first play to 0 and brings the consent popup back over the main menu, which
        // stayed open.
        Do("OptOutPopup", "YesBtnCallBack");
        Assert.Equal(0, Stats.IsFirstPlay);
        Assert.Null(Find("OptOutPopup(Clone)"));
        Assert.NotNull(Find("GDPRPopup(Clone)"));
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.Equal(GS.GDPRPopup, Game.currentState);
    }

    [Fact]
    public void MainMenuButtons()
    {
        Consent();
        // The sound button mutes all sound, stores the off setting as a string and shows the off
        // icon; a second press unmutes music and the loop source.
        Do("MainMenu", "SoundBtnCallBack");
        Assert.True(Muted());
        Assert.Equal("False", Stats.IsSoundOn);
        Assert.Equal("soundOff", Sprite("SoundBtn"));
        Do("MainMenu", "SoundBtnCallBack");
        Assert.False(SoundManager.Instance.BGM.mute || SoundManager.Instance.otherLoop.mute);
        Assert.Equal("True", Stats.IsSoundOn);
        // Rate and more-apps only open store pages.
        Do("MainMenu", "RateUsBtnCallBack");
        Assert.True(Logged("open url: https://play.google.com/store/apps/details?id=com.rallenor.high.school.cheerleader.heartbreak"));
        Do("MainMenu", "MoreAppsBtnCallBack");
        Assert.True(Logged("open url: https://play.google.com/store/apps/developer?id=Pretty+Teen+Games"));
        // The store opens over the main menu, which stays in place.
        Do("MainMenu", "StoreBtnCallBack");
        Assert.NotNull(Find("Store(Clone)"));
        Assert.NotNull(Find("MainMenu(Clone)"));
        Assert.Equal(GS.Store, Game.currentState);
    }

    [Fact]
    public void StoryPagesByTimersThenSkipToMap()
    {
        Consent();
        // Play plays a start sound, and the story screen replaces the main menu between 1.4 and
        // 1.6 s later.
        Do("MainMenu", "PlayBtnCallBack");
        Assert.True(Logged("sound: letsStart on oneshot"));
        Wait(1.4f);
        Assert.Equal(GS.MainMenu, Game.currentState);
        Wait(0.2f);
        Assert.Equal(GS.StoryLineScreen, Game.currentState);
        Assert.True(Find("MainMenu(Clone)") == null);
        Assert.True(Logged("sound: storyLine1 on oneshot"));
        // The text is typed out: right after the page opens, only the first one to three
        // characters of "Page one." are there, and a second later the whole line is.
        string typed = Typed();
        Assert.True(typed.Length > 0 && typed.Length < 4 && "Page one.".StartsWith(typed), typed);
        Wait(1f);
        Assert.Equal("Page one.", Typed());
        // Pages then advance on their own timers, each changing the background and playing its own
        // voice line.
        Assert.Equal("story1", Sprite("Bg"));
        Wait(4.5f);
        Assert.Equal("story2", Sprite("Bg"));
        Assert.True(Logged("sound: storyLine2 on oneshot"));
        Wait(6.5f);
        Assert.Equal("story3", Sprite("Bg"));
        Assert.True(Logged("sound: storyLine3 on oneshot"));
        // Skip on the last page goes straight to the map and stops the voice line.
        Do("StoryLineScreen", "SkipBtnCallBack");
        Assert.Equal(GS.MapScreen, Game.currentState);
        Assert.False(SoundManager.Instance.oneshot.isPlaying);
        Assert.True(Find("StoryLineScreen(Clone)") == null);
    }

    [Fact]
    public void StorySkipsCancelTimersAndTyping()
    {
        Open(GS.StoryLineScreen);
        // Two skips reach page 3 at once. Each voice line is still logged only once and page 3
        // stays, so the timers of the skipped pages no longer fire. The map opens between 11.5 and
        // 12.1 s after the second skip.
        Do("StoryLineScreen", "SkipBtnCallBack");
        Wait(0.3f);
        Do("StoryLineScreen", "SkipBtnCallBack");
        Assert.Equal("story3", Sprite("Bg"));
        Wait(11.5f);
        Assert.Equal("Page three.", Typed());
        Assert.Equal(1, Count("sound: storyLine2 on oneshot"));
        Assert.Equal(1, Count("sound: storyLine3 on oneshot"));
        Assert.Equal(GS.StoryLineScreen, Game.currentState);
        Wait(0.6f);
        Assert.Equal(GS.MapScreen, Game.currentState);
    }

    [Fact]
    public void MapShowsAndOpensUnlockedLevels()
    {
        // Level 3 is unlocked here so that the map shows both an unlocked and a locked button.
        Stats.IsLevel3locked = "False";
        Open(GS.MapScreen);
        Wait(2f);
        // Within 2 s the map pops 7 level buttons and 2 other items. The interstitial number it
        // logs depends on where the map is reached from: 0 here from launch, 3 from the dress-up
        // level in the next test.
        Assert.Equal(7, Count("sound: levelBtnPop on oneshot"));
        Assert.Equal(2, Count("sound: uiItemAppear on oneshot"));
        Assert.True(Logged("ads: show interstitial 0"));
        Assert.Equal("level3Unlocked", Sprite("Level3"));
        Assert.Equal("level2Locked", Sprite("Level2"));
        // A locked level's button shows no heart and opens nothing, even 3.5 s later.
        Do("MapScreen", "LevelBtnCallBack", "2");
        Assert.Null(Find("Heart"));
        Wait(3.5f);
        Assert.Equal(GS.MapScreen, Game.currentState);
        // An unlocked level's button shows a heart and opens the level between 2.8 and 3.1 s
        // later.
        Do("MapScreen", "LevelBtnCallBack", "3");
        Assert.NotNull(Find("Heart"));
        Wait(2.8f);
        Assert.Equal(GS.MapScreen, Game.currentState);
        Wait(0.3f);
        Assert.Equal(GS.HealthCareScene, Game.currentState);
    }

    [Fact]
    public void MapInterstitialByArrivalAndAds()
    {
        Open(GS.DressupForDate);
        Open(GS.MapScreen);
        Assert.True(Logged("ads: show interstitial 3"));
        Assert.False(Logged("ads: show interstitial 0"));
        // Once ads are removed, reopening the map logs no further interstitial, leaving only the
        // line from the first arrival.
        Stats.AdsRemoved = "True";
        Open(GS.MapScreen);
        Assert.Single(Engine.log.FindAll(l => l.StartsWith("ads: show interstitial")));
    }

    [Fact]
    public void StoreUnpaidApprovedRestoreAndCross()
    {
        Consent();
        Do("MainMenu", "StoreBtnCallBack");
        // Opening the store from the main menu logs interstitial 2.
        Assert.True(Logged("ads: show interstitial 2"));
        // Without approval, the purchase request is logged but nothing unlocks.
        Do("Store", "UnlockLevelsBtnCallBack");
        Assert.True(Logged("billing: purchase " + InAppPurchases.SKU_PURCHASE_ALL_LEVELS));
        Assert.Equal("True", Stats.IsLevel2locked);
        // An approved all-levels purchase unlocks levels 2, 6 and 7 but leaves ads on.
        UnityPurchasing.ApproveNextPurchase();
        Do("Store", "UnlockLevelsBtnCallBack");
        Assert.True(Stats.IsLevel2locked == "False" && Stats.IsLevel6locked == "False" && Stats.IsLevel7locked == "False");
        Assert.Equal("False", Stats.AdsRemoved);
        // Restoring is logged as not supported on this player platform.
        Do("Store", "RestoreBtnCallBack");
        Assert.True(Logged("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer"));
        // The cross button plays a closing animation: at 0.5 s the store is still there with its
        // background scaled to zero, and by 0.6 s it is gone and the main menu is current.
        Do("Store", "CrossBtnCallBack");
        Wait(0.5f);
        Assert.NotNull(Find("Store(Clone)"));
        Assert.Equal(Vector3.zero, Find("Bg").transform.localScale);
        Wait(0.1f);
        Assert.Null(Find("Store(Clone)"));
        Assert.Equal(GS.MainMenu, Game.currentState);
    }

    /// <summary>
    /// Three products that each remove ads once approved; only unlock-all also unlocks level 7. The
    /// first press without approval changes nothing.
    /// </summary>
    [Theory]
    [InlineData("UnlockAllBtnCallBack", "False")]
    [InlineData("UnlockDecorationsBtnCallBack", "True")]
    [InlineData("RemoveAdsBtnCallBack", "True")]
    public void StorePurchasesThatRemoveAds(string button, string level7Locked)
    {
        Do("MainMenu", "StoreBtnCallBack");
        Do("Store", button);
        Assert.True(Stats.IsLevel7locked == "True" && Stats.AdsRemoved == "False");
        UnityPurchasing.ApproveNextPurchase();
        Do("Store", button);
        Assert.Equal(level7Locked, Stats.IsLevel7locked);
        Assert.Equal("True", Stats.AdsRemoved);
        // With ads removed, reopening the store logs no second interstitial.
        Open(GS.Store);
        Assert.Equal(1, Count("ads: show interstitial 2"));
    }

    [Fact]
    public void InLevelButtonsSoundSfxHome()
    {
        Consent();
        Open(GS.DressupForDate);
        // The in-level sound and sfx buttons together mute all three sources and store both
        // settings as off.
        Do("MenuButtons", "SoundBtnCallback");
        Do("MenuButtons", "SfxBtnCallback");
        Assert.True(Muted());
        Assert.Equal("False", Stats.IsSoundOn);
        Assert.Equal("False", Stats.IsSfxOn);
        // The next level's buttons start from the stored settings, showing both off icons.
        Open(GS.CarScene);
        Assert.Equal("soundOff", Sprite("SoundBtn"));
        Assert.Equal("sfxOff", Sprite("SfxBtn"));
        // Turning sfx back on unmutes the one-shot and loop sources.
        Do("MenuButtons", "SfxBtnCallback");
        Assert.False(SoundManager.Instance.oneshot.mute || SoundManager.Instance.otherLoop.mute);
        Assert.Equal("True", Stats.IsSfxOn);
        // Home closes the level and reopens the main menu.
        Do("MenuButtons", "HomeBtnCallback");
        Assert.Equal(GS.MainMenu, Game.currentState);
        Assert.True(Find("CarScene(Clone)") == null);
        Assert.NotNull(Find("MainMenu(Clone)"));
    }

    [Fact]
    public void InLevelMenuButtonMovesTheRow()
    {
        Open(GS.DressupForDate);
        Vector3 shut = Find("HomeBtn").transform.localPosition;
        // The menu button slides the row within about 1 s, and a second press brings the home
        // button back to its starting place.
        Do("MenuButtons", "MenuBtnCallback");
        Wait(1.1f);
        Assert.NotEqual(shut, Find("HomeBtn").transform.localPosition);
        Do("MenuButtons", "MenuBtnCallback");
        Wait(1.1f);
        Assert.Equal(shut, Find("HomeBtn").transform.localPosition);
    }

    [Fact]
    public void BackKey()
    {
        Consent();
        // On the main menu, back quits the application.
        Back();
        Assert.True(Engine.quit && Logged("quit"));
        // From the map and from the story screen, back returns to the main menu; from a level it
        // returns to the map.
        Open(GS.MapScreen);
        Back();
        Assert.Equal(GS.MainMenu, Game.currentState);
        Open(GS.StoryLineScreen);
        Back();
        Assert.Equal(GS.MainMenu, Game.currentState);
        Open(GS.HealthCareScene);
        Back();
        Assert.Equal(GS.MapScreen, Game.currentState);
    }

    [Fact]
    public void CongratulationsHomeHandsBackPractice()
    {
        Open(GS.PracticeScene);
        // The popup plays congratulations once and starts clapping on the loop source.
        Do("MenuManager", "PushMenu", "CongratulationsPopup");
        Assert.True(Logged("sound: congratulations on oneshot") && Logged("sound: clapping on otherLoop"));
        Assert.True(SoundManager.Instance.otherLoop.isPlaying);
        // From the practice level, home does not go to the map: the popup and its clapping stop,
        // the level stays current with its choice panel, and its hint hand appears after about 5
        // s.
        Do("CongratulationsPopup", "HomeBtnCallBack");
        Assert.True(Find("CongratulationsPopup(Clone)") == null);
        Assert.False(SoundManager.Instance.otherLoop.isPlaying);
        Assert.Equal(GS.PracticeScene, Game.currentState);
        Assert.Null(Find("Bg"));
        Assert.NotNull(Find("ChoicePanel"));
        Assert.True(Logged("sound: scene6_2EndVoiceOver on oneshot"));
        Wait(5.1f);
        Assert.NotNull(Find("ChoiceHand"));
    }

    [Fact]
    public void CongratulationsRetryOrHomeToMap()
    {
        Open(GS.CarScene);
        GameObject car = Find("CarScene(Clone)");
        Do("MenuManager", "PushMenu", "CongratulationsPopup");
        // Retry closes the popup and keeps the very same car level object.
        Do("CongratulationsPopup", "RetryBtnCallBack");
        Assert.True(Find("CongratulationsPopup(Clone)") == null);
        Assert.Equal(GS.CarScene, Game.currentState);
        Assert.Same(car, Find("CarScene(Clone)"));
        Do("MenuManager", "PushMenu", "CongratulationsPopup");
        // Home destroys the car level and moves to the map; car == null checks that it was
        // destroyed.
        Do("CongratulationsPopup", "HomeBtnCallBack");
        Assert.Equal(GS.MapScreen, Game.currentState);
        Assert.True(car == null);
    }

    [Fact]
    public void MenuManagerPushPopupPopToState()
    {
        Consent();
        // Pushing stacks menus: the main menu stays under the store, and the popup over the store
        // records the store as the previous state.
        GameObject main = Find("MainMenu(Clone)");
        Open(GS.Store);
        Open(GS.CongratulationsPopup);
        Assert.Equal(GS.Store, Game.previousState);
        Assert.True(main != null && Find("Store(Clone)") != null);
        // Popping to a state already on the stack removes everything above it and keeps that
        // object; previousState stays Store.
        MenuManager.Instance.PopMenuToState(GS.MainMenu);
        Assert.True(Find("Store(Clone)") == null && Find("CongratulationsPopup(Clone)") == null);
        Assert.Same(main, Find("MainMenu(Clone)"));
        Assert.Equal(GS.MainMenu, Game.currentState);
        Assert.Equal(GS.Store, Game.previousState);
        Open(GS.CongratulationsPopup);
        Assert.True(SoundManager.Instance.otherLoop.isPlaying);
        // Popping to a state not on the stack clears the whole stack, including the main menu and
        // the popup's clapping, once a frame has run. It then makes the map current, leaving a
        // single child under the canvas.
        MenuManager.Instance.PopMenuToState(GS.MapScreen);
        Engine.Frame();
        Assert.True(main == null && Find("CongratulationsPopup(Clone)") == null);
        Assert.False(SoundManager.Instance.otherLoop.isPlaying);
        Assert.Equal(GS.MapScreen, Game.currentState);
        Assert.Equal(GS.CongratulationsPopup, Game.previousState);
        Assert.Equal(1, Find("Canvas").transform.childCount);
    }
}
