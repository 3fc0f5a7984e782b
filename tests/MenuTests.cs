/*
 * Drives the main menu through text commands and checks what each step leaves behind: the messages
 * collected in Sent, which dialogs are active, the loaded level, opened URLs and stored
 * preferences. Several tests write a preference and then call Engine.Load(0), so that a fresh
 * opening of the menu runs with that value. The remove-ads tests reach the purchase in two ways:
 * through the menu's buttons and messages, and by raising StoreEvents.OnMarketPurchase directly.
 * Those through the menu also capture console output, since the unpaid attempt is checked only
 * through what the store logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpeningStartsTheAdsHidesTheDialogsAndAsksForARatingEverySeventhTime()
    {
        Run("frames 1");
        Assert.True(GSSdk.Instance.bannerShown);
        // Equal on the whole list fixes both the order and the count, so any extra message sent on
        // opening fails the test.
        Assert.Equal(new[] { "ShowBanner", "ShowSequence 0", "LogScreen MainMenu Screen" }, Sent);
        foreach (string name in new[] { "HelpScreen", "ExitDialog", "RateUs", "RestoreBtn" })
            Assert.False(Find(name).activeSelf, name);
        Assert.Equal(GSSdk.Instance.rateUsURL, GameManager.Instance.rateUsURL);

        // The preference is written before the menu loads again, so the reopened menu starts with
        // the counter at 6; its next Play press then shows RateUs, and loadedLevel stays 0.
        Run("pref rating_dialog 6");
        Engine.Load(0);
        Run("frames 1", "send MainMenu RaceBtnUp", "frames 1");
        Assert.True(Find("RateUs").activeSelf);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void PlayChoosesModeTwoAndOpensTheSelection()
    {
        Run("frames 1", "send MainMenu RaceBtnUp", "frames 1");
        Assert.Equal(2, GameManager.Instance.selectedMode);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Contains("LogEvent ButtonClick MainMenuScene Play 0", Sent);
    }

    [Fact]
    public void HelpBlocksTheOtherButtonsUntilItIsHidden()
    {
        // Help and Play arrive before any frame runs; level 0 afterwards shows that the open help
        // screen swallowed the Play press.
        Run("frames 1", "send MainMenu HelpBtnUp", "send MainMenu RaceBtnUp", "frames 1");
        Assert.True(Find("HelpScreen").activeSelf);
        Assert.Equal(0, Application.loadedLevel);
        Run("send MainMenu HideHelpScreen");
        Assert.False(Find("HelpScreen").activeSelf);
        Run("send MainMenu RaceBtnUp", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BackOpensTheExitDialogOnAndroidOnly()
    {
        // Without a platform command, the Escape key opens the exit dialog, and Help pressed while
        // the dialog is open has no effect.
        Run("frames 1", "key Escape", "frames 1", "send MainMenu HelpBtnUp");
        Assert.True(Find("ExitDialog").activeSelf);
        Assert.False(Find("HelpScreen").activeSelf);
        Run("send MainMenu NoButtonUp", "send MainMenu HelpBtnUp");
        Assert.False(Find("ExitDialog").activeSelf);
        Assert.True(Find("HelpScreen").activeSelf);
        Run("send MainMenu YesButtonUp");
        Assert.True(Engine.quit);

        // Boot resets the static engine state so the second scenario starts fresh; the platform is
        // set before its first frame.
        Program.Boot();
        Run("platform OSXEditor", "frames 1", "key Escape", "frames 1");
        Assert.False(Find("ExitDialog").activeSelf);
    }

    [Fact]
    public void TheRatingPromptOpensItsPagesAndEachCloseFreesTheButtons()
    {
        // Right after opening, RateUsBtnClick opens no page. After RateUsBtn, each of the next
        // four messages opens one page, in the order checked below.
        Run("pref rating_dialog 6", "frames 1", "send MainMenu RateUsBtnClick");
        Assert.Empty(Engine.openedURLs);
        Run("send MainMenu RateUsBtn", "send MainMenu RateUsBtnClick", "send MainMenu MoreFun", "send MainMenu SendEmail");
        GSSdk sdk = GSSdk.Instance;
        Assert.Equal(new[] { sdk.rateUsURL, sdk.rateUsURL, sdk.moreFunURL, "mailto:" + sdk.supportEmail + "?subject=Feeback&body=" }, Engine.openedURLs);
        Assert.False(Find("RateUs").activeSelf);
        // The steps above leave a non-empty RatingDate stored.
        Assert.NotEqual("", PlayerPrefs.GetString("RatingDate"));

        Engine.Load(0);
        // On a freshly loaded menu, hideRateUs must not leave the buttons blocked: Play still
        // reaches level 1.
        Run("frames 1", "send MainMenu hideRateUs", "send MainMenu RaceBtnUp", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void HideUpdateScreenBouncesTheUpdateAway()
    {
        Run("frames 1", "send MainMenu HideUpdateScreen", "frames 10");
        // Two fifths of the way in time, a bounce is already near the end where a line would not be.
        Assert.InRange(Find("NewUpdate").transform.localPosition.x, -8f, -7f);
        // Thirty frames in, the movement has settled on -8 to three decimals.
        Run("frames 20");
        Assert.Equal(-8f, Find("NewUpdate").transform.localPosition.x, 3);
    }

    [Fact]
    public void OnlyAPaidPurchaseRemovesTheAds()
    {
        // Purchase progress is checked through console output, so Console.Out is swapped for a
        // StringWriter and restored in finally even if Run throws.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Run("frames 1", "send MainMenu RemoveAdsUp");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OnMarketPurchaseStarted: remove_ads", log.ToString());
        Assert.Contains("OnUnexpectedErrorInStore: the purchase of remove_ads was not paid", log.ToString());
        Assert.True(GSSdk.Instance.bannerShown);

        // The same paid purchase is raised twice. The flag is set and the banner hidden, yet
        // HideBanner is counted only once.
        StoreEvents.OnMarketPurchase(SoomlaTest.goods[0], "", new Dictionary<string, string>());
        StoreEvents.OnMarketPurchase(SoomlaTest.goods[0], "", new Dictionary<string, string>());
        Assert.True(PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"));
        Assert.False(GSSdk.Instance.bannerShown);
        Assert.Equal(1, Sent.Count(m => m == "HideBanner"));

        Sent.Clear();
        Engine.Load(0);
        Run("frames 1", "send MainMenu RaceBtnUp", "frames 2");
        // Compared with the first opening, neither the menu nor the selection screen sends
        // ShowBanner or ShowSequence once the ads are removed.
        Assert.Equal(new[] { "LogScreen MainMenu Screen", "LogEvent ButtonClick MainMenuScene Play 0", "LogScreen SelectionScene" }, Sent);
    }

    [Fact]
    public void TheMenusRemoveAdsSetsTheFlagAndHidesTheBannerOnce()
    {
        // Sending remove_ads twice checks that the repeat sends no second HideBanner.
        Run("frames 1", "send MainMenu remove_ads", "send MainMenu remove_ads");
        Assert.True(PlayerPrefsX.GetBool("snowexcavator_unlock_remove_ads"));
        Assert.Equal(1, Sent.Count(m => m == "HideBanner"));
    }

    [Fact]
    public void RestoreLogsItsClick()
    {
        Run("frames 1", "send MainMenu RestoreBtnUp");
        Assert.Contains("LogEvent ButtonClick MainMenuScene RestoreBtn 0", Sent);
    }
}
