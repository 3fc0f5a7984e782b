/*
 * Checks the track selection screen, which every test reaches in its constructor by pressing Play
 * on the menu and running two frames. The tests cover the lock sprites on tracks 2 to 10, the
 * loading countdown with its growing bar, and the two ways back to the menu.
 */
using UnityEngine;
using Xunit;

public class SelectionTests : GameTest
{
    public SelectionTests()
    {
        Run("frames 1", "send MainMenu RaceBtnUp", "frames 2");
    }

    [Fact]
    public void ANewGameHasTrackOneOpenAndTheOthersLocked()
    {
        Assert.Equal(0, Find("Track1").transform.childCount);
        for (int i = 2; i <= 10; i++)
        {
            Transform track = Find("Track" + i).transform;
            tk2dSprite lockSprite = track.GetChild(0).GetComponent<tk2dSprite>();
            Assert.Equal("level_lock", lockSprite.name);
            Assert.Equal(0, lockSprite.spriteId);
            Assert.Equal(10, lockSprite.SortingOrder);
            Assert.Equal(1.5f, lockSprite.transform.localScale.x);
            // The lock sits 0.1 above its track, compared to four decimals to absorb float error.
            Assert.Equal(track.position.y + 0.1f, lockSprite.transform.position.y, 4);
        }
        Assert.Contains("ShowSequence 1", Sent);
        Assert.Contains("LogScreen SelectionScene", Sent);
    }

    [Fact]
    public void AnOpenTrackLoadsAfterFiveSecondsAndALockedOneOnlyHidesTheBanner()
    {
        // Track 4 is locked: even 300 frames later nothing loads and the level stays 1, yet the
        // banner is hidden.
        Run("send Selection SelectTrack 4", "frames 300");
        Assert.False(Find("BackLoading").activeSelf);
        Assert.False(GSSdk.Instance.bannerShown);
        Assert.Equal(1, Application.loadedLevel);

        tk2dSlicedSprite bar = Find("UpperBarLoading").GetComponent<tk2dSlicedSprite>();
        // Track 1 is open: three frames in, the panel shows and the bar is 1 wide.
        Run("send Selection SelectTrack 1", "frames 3");
        Assert.True(Find("BackLoading").activeSelf);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(1f, bar.dimensions.x);
        // The second SelectTrack 1 does not restart the loading: six frames later the bar is 7,
        // still growing one per frame from the first select.
        Run("frames 3", "send Selection SelectTrack 1", "frames 3");
        Assert.Equal(7f, bar.dimensions.x);
        Run("frames 219");
        Assert.Equal(220f, bar.dimensions.x);
        // Counting from the first select, 3+3+3+219+21 = 249 frames still leave level 1, and the
        // 250th loads level 2. The bar stops at 220, though 228 frames of growth would have
        // carried it to 226.
        Run("frames 21");
        Assert.Equal(1, Application.loadedLevel);
        Run("frames 1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, GameManager.Instance.currentLevel);
    }

    [Fact]
    public void BackReturnsToTheMenuButNotWhileATrackLoads()
    {
        // While a track loads, BackButton is ignored, but the Escape key still returns to the
        // menu.
        Run("send Selection SelectTrack 1", "send Selection BackButton", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
        Run("key Escape", "frames 1");
        Assert.Equal(0, Application.loadedLevel);

        // With nothing loading, BackButton returns to the menu.
        Run("frames 1", "send MainMenu RaceBtnUp", "frames 2", "send Selection BackButton", "frames 1");
        Assert.Equal(0, Application.loadedLevel);
    }
}
