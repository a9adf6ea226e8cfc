/*
 * Covers the service side of the game: ads per level, the premium purchase with one store that
 * refuses and one that accepts payments, the result sent at death, and the FreeZone level with its
 * leaderboard. Most checks count exact log lines through LogCount, so each expected message must
 * appear exactly once.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Ads, premium, analytics, FreeZone and its leaderboard.
public class ServiceTests : GameTest
{
    [Fact]
    public void AdsFollowTheLevelSettings()
    {
        // Initialisation and the banner happen once at startup, before any round is played.
        Assert.Equal(1, LogCount("AdMob: initialised"));
        Assert.Equal(1, LogCount("ANDROID_BANNER_AD_UNIT_ID (320x50) shown"));

        Game.ChangeLevel("2");
        Do("run 0.5");
        Assert.Equal(1, LogCount("showed interstitial YOUR_ADMOB_ANDROID_INTERSTITIAL"));
        Assert.Equal(0, LogCount("PROMO_INTERSTITIAL"));    // levels 1 and 2 show no promo

        // Level 3 hides the banner and shows the promo interstitial instead of the plain one.
        Game.ChangeLevel("3");
        Do("run 0.5");
        Assert.Equal(1, LogCount("ANDROID_BANNER_AD_UNIT_ID hidden"));
        Assert.Equal(1, LogCount("showed interstitial YOUR_ADMOB_ANDROID_PROMO_INTERSTITIAL"));
    }

    [Fact]
    public void PremiumIsBoughtOnlyWhenTheStoreIsPaid()
    {
        Do("click Premium");
        Do("run 0.1");
        Assert.Equal(1, LogCount("purchase of premium failed"));
        Assert.False(PurchaseController.getPurchaseSuccessful);
        Play();
        // A failed purchase grants no resurrection in the next round.
        Assert.Equal(0, Values.AmountResurrection);

        Restart();
        // Once the store accepts payments, the same click succeeds, and premium grants one
        // resurrection that survives both a restart and a level restart.
        UnityPurchasing.AcceptPaymentsForTest();
        Do("click Premium");
        Do("run 0.1");
        Assert.True(PurchaseController.getPurchaseSuccessful);
        Restart();
        Play();
        Assert.Equal(1, Values.AmountResurrection);
        Game.RestartLevelGame();
        Do("run 0.5");
        Assert.Equal(1, Values.AmountResurrection);
    }

    [Fact]
    public void InTheEditorPremiumIsBoughtAtOnce()
    {
        // In the editor, the purchase succeeds straight away, with no run step needed.
        Application.isEditor = true;
        PurchaseController.Init();
        Do("click Premium");
        Assert.True(PurchaseController.getPurchaseSuccessful);
    }

    [Fact]
    public void DeathReportsTheSessionResult()
    {
        Play();
        Values.AddScore(4);
        Game.PlayerDead();
        Do("run 2");
        string device = SystemInfo.deviceUniqueIdentifier;
        // The report nests the device identifier twice under the key "1", and its body records
        // length 2, score 4 and the status Die.
        Assert.Equal(1, LogCount("SecondTestSessionResult {\"1\":{\"" + device + "\":{\"" + device));
        Assert.Equal(1, LogCount("{\"Length\":2,\"Score\":4,\"Status\":\"Die\"}"));
    }

    [Fact]
    public void TheAdMobTestComponentRunsOnTheStandIn()
    {
        TestAdMob test = new GameObject("TestAdMob").AddComponent<TestAdMob>();
        test.Init();
        test.Load();
        Do("run 0.1");
        test.ShowAdReward();
        test.ShowIntertitional();
        test.ShowBaner();
        Do("run 0.1");
        Assert.Equal(1, LogCount("Show ad reward adMob"));
        Assert.Equal(1, LogCount("showed interstitial YOUR_ADMOB_ANDROID_INTERSTITIAL"));
    }

    [Fact]
    public void FreeZoneShowsItsItemsCountsAsDoneAndSendsScores()
    {
        // The leaderboard is cleared first, so Ann's 30 is the only score the start page can show.
        Rating.RatingService.Clear();
        Rating.RatingService.SendScore("FreeZone", "ann", "Ann", 30);
        Do("click Levels");
        string output = Do("click FreeZone");
        output += Do("run 0.5");
        Assert.Contains("page StartGame: Endless level: beat the leaderboard | Ann | 30 [LiderBoard, Play, Menu]", output);
        Assert.False(EngineHost.Find("Second").activeSelf);

        Play();
        // FreeZone counts as done as soon as play starts, and losing focus sends the current score
        // of 12 for the local user.
        Assert.True(Game.isDoneLevel);
        Values.AddScore(12);
        Do("focus off");
        Assert.Equal(12, Rating.RatingService.GetUser("FreeZone", Rating.RatingService.localUser.id).score);
    }

    [Fact]
    public void LeaderboardListsTheTopAndThePlayerBelow()
    {
        Rating.RatingService.Clear();
        // Six users score from 100 to 600, and the local player sends 50.
        for (int i = 1; i <= 6; i++) { Rating.RatingService.SendScore("FreeZone", "user" + i, "User" + i, i * 100); }
        Rating.RatingService.SendScore("FreeZone", 50);
        Do("click Levels");
        Do("click FreeZone");
        Do("run 0.5");
        string output = Do("click LiderBoard");
        // The list shows the top five and then the player in sixth place, so User1's 100 is left
        // out even though it beats the player's 50.
        Assert.Contains("page LiderBoard: 1. | User6 | 600 | 2. | User5 | 500 | 3. | User4 | 400 | 4. | User3 | 300 | 5. | User2 | 200 | 6. | Player | 50 [Back]", output);
        Do("click Back");
        Assert.Equal("StartGame", Page);
    }
}
