/*
 * Checks the screens around a run by driving the game as a script. Each test begins with
 * Game.Start, sometimes under the ko-KR culture, and passes commands such as "wait 0.6", "key
 * escape" or "send GameManager ShopBtn" to Game.Run or Game.Output. It then checks csGameManager's
 * UI state, panel positions and labels, csData's saved values and the printed text. Die gives most
 * tests a finished JUMP run to start from.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using MODE = csGameManager.MODE;
using UI = csGameManager.UI_STATE;

public class AroundTests
{
    /// <summary>
    /// A property, not a field, so every use reads Game.Manager afresh, after any Game.Start that
    /// the test has made.
    /// </summary>
    static csGameManager M { get { return Game.Manager; } }

    // A JUMP run that ends on its first touch; what the game prints meanwhile.
    static string Die()
    {
        Game.Play(MODE.JUMP);
        return Game.Output(Game.WrongTouch());
    }

    [Fact]
    public void GameOverShowsGPlusSavesGemsAndSlidesInTheEndingScreen()
    {
        Game.Start();
        csData.Inst.isReviewed = true;
        Game.Play(MODE.JUMP);
        // Set after Play, so the 9 expected in the saved GEM key and in the "9/100 to Gacha" label
        // comes from this count.
        csData.Inst.Gem = 9;
        Assert.Contains("G+ button: https://market.android.com/details?id=com.bririfen.dogcrossystair", Game.Output(Game.WrongTouch()));
        Assert.Equal(9, csData.Inst.GetInt(csWords.GEM));
        Assert.True(M.summonGo.activeSelf);
        Assert.Equal("9/100 to Gacha", M.prizeToGoLbl.text);
        // 0.9 seconds after the death the state is still PLAY; by 1.6 seconds in all it is END,
        // with the ending panel at local y 0. This is why later tests wait 1.6.
        Game.Run("wait 0.9");
        Assert.Equal(UI.PLAY, M.uiState);
        Game.Run("wait 0.7");
        Assert.Equal(UI.END, M.uiState);
        Assert.Equal(0f, M.endingGo.transform.localPosition.y);

        Game.Run("key escape", "wait 0.1");
        Assert.Equal(UI.WAIT, M.uiState);
        Assert.False(M.endingGo.activeSelf);
    }

    [Fact]
    public void GachaPanelTextFollowsTheGemsAndTheLanguage()
    {
        Game.Start(null, "ko-KR");
        csData.Inst.isReviewed = true;
        Die();
        // After Game.Start under ko-KR, one run shows 7 of 100 gems; at 100 gems the label
        // switches to the ready text.
        Assert.Equal("뽑기까지 7/100", M.prizeToGoLbl.text);
        csData.Inst.Gem = 100;
        Die();
        Assert.Equal("뽑기!", M.prizeToGoLbl.text);
    }

    [Fact]
    public void ReviewShowsSometimesUntilRated()
    {
        Game.Start();
        // Counts the runs out of 30 that show the review panel without the gacha panel. A count
        // from 1 to 29 means the panel shows on some runs but not on all of them.
        int reviews = Enumerable.Range(0, 30).Count(i => { Die(); return M.reviewGo.activeSelf && !M.summonGo.activeSelf; });
        Assert.InRange(reviews, 1, 29);

        Assert.Contains("Open URL: market://details?id=com.bririfen.dogcrossystair", Game.Output("send GameManager RateBtn"));
        Assert.True(csData.Inst.GetBool(csWords.RATE));
        Assert.Equal(0, Enumerable.Range(0, 15).Count(i => { Die(); return M.reviewGo.activeSelf; }));
    }

    [Fact]
    public void InterstitialOnlineAfter180SecondsHandsBackToTheEndingScreen()
    {
        Game.Start();
        csData.Inst.isReviewed = true;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Waiting 181 seconds takes the game past the 180 seconds named by the test, with the
        // network set online just above.
        Game.Run("wait 181");
        Die();
        Assert.Contains("Interstitial ad: closed", Game.Output("wait 1.6"));
        Assert.Equal(UI.END, M.uiState);
        Die();
        Assert.DoesNotContain("Interstitial", Game.Output("wait 1.6"));
        Assert.Equal(UI.END, M.uiState);
    }

    [Fact]
    public void GachaTakes100GemsAndUnlocksTheCatItShows()
    {
        Game.Start();
        csData.Inst.isReviewed = true;
        Die();
        csData.Inst.Gem = 150;
        // 150 gems less the 100 that a pull costs leaves 50. Then, 0.3 seconds after the button,
        // one effect is alive, and after 0.5 seconds more the state is SUMMON.
        Game.Run("wait 1.6", "send GameManager SummonBtn", "wait 0.3");
        Assert.Equal(50, csData.Inst.GetInt(csWords.GEM));
        Assert.Single(Object.FindObjectsOfType<csAutoDestructShuriken>());
        Game.Run("wait 0.5");
        Assert.Equal(UI.SUMMON, M.uiState);
        GameObject pulled = GameObject.FindWithTag("Summon");
        // The cat's number is the fourth character of its name: a name beginning "cat4" gives '4'
        // - '0' = 4, so only one-digit numbers are read.
        int id = pulled.name[3] - '0';
        Assert.True(csData.Inst.GetBool(csWords.IS_CHARA_UNLOCKED + id));
        Game.Run("wait 1");
        Assert.Empty(Object.FindObjectsOfType<csAutoDestructShuriken>());

        Game.Run("key escape");
        Assert.Equal(UI.END, M.uiState);
        Assert.False(pulled.activeSelf);
        Game.Run("send GameManager SummonBtn");
        Assert.Equal(50, csData.Inst.Gem);
        Assert.Equal(UI.END, M.uiState);
        Game.Run("send GameManager SummonGo", "wait 0.1");
        Assert.Equal("cat" + id + "(Clone)", M.unitSc.name);
    }

    [Fact]
    public void BackButtonReturnsEachPanelToTheMenuAndQuitEnds()
    {
        Game.Start();
        // From the menu, escape opens the quit warning and moves the center panel to y 4000; a
        // second escape brings it back to 0.
        Game.Run("key escape", "wait 0.6");
        Assert.Equal(UI.QUIT, M.uiState);
        Assert.True(M.warnGo.activeSelf);
        Assert.Equal(4000f, M.centerGo.transform.localPosition.y);
        Game.Run("key escape", "wait 0.6");
        Assert.Equal(0f, M.centerGo.transform.localPosition.y);
        Game.Run("send GameManager OnNeverShowAgain true", "send GameManager BackBtn");
        Assert.False(M.warnGo.activeSelf);
        Assert.True(csData.Inst.GetBool(csWords.NEVER_SHOW_AGAIN));
        Game.Run("send GameManager BackBtn");

        foreach (string button in new[] { "SettingBtn", "ShopBtn", "ModeBtn" })
        {
            Game.Run("send GameManager " + button, "wait 0.6");
            Assert.NotEqual(0f, M.centerGo.transform.localPosition.y);
            Game.Run("send GameManager BackBtn", "wait 0.6");
            Assert.Equal(UI.WAIT, M.uiState);
            Assert.Equal(0f, M.centerGo.transform.localPosition.y);
        }
        Game.Run("send GameManager Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ShopBuysNothingWithoutBillingAndUnlocksTheCatWhenPaid()
    {
        Game.Start();
        // GameObject.SendMessage turns the text "Detector" into the object of that name, or into
        // its component if OnTriggerEnter takes one, before cat 3 is bought from the shop.
        Game.Run("send GameManager ShopBtn", "wait 0.6", "send 3 OnTriggerEnter Detector", "send GameManager BuyCat");
        Assert.Equal(-2000f, M.centerGo.transform.localPosition.y);
        Assert.Equal("sound10", M.sfxSc.sfxSource.lastPlayed.name);
        Assert.False(csData.Inst.GetBool(csWords.IS_CHARA_UNLOCKED + 3));

        AndroidInAppPurchaseManager.Client.storeReady = AndroidInAppPurchaseManager.Client.paid = true;
        AndroidInAppPurchaseManager.Client.Inventory.products["unlock_cat"] = new AndroidProduct { LocalizedPrice = "$0.99" };
        Game.Run("send GameManager ModeSelect 0", "wait 0.1");
        Assert.Equal("Buy\r\n$0.99", M.payLbl.text);
        Game.Run("send 3 OnTriggerEnter Detector", "send GameManager BuyCat");
        Assert.True(csData.Inst.GetBool(csWords.IS_CHARA_UNLOCKED + 3));
    }

    [Fact]
    public void SettingsTogglesSaveTheirFlagsAndMute()
    {
        Game.Start();
        Game.Run("send GameManager SettingBtn", "wait 0.6", "send GameManager OnSFX true", "send GameManager OnMusic true");
        Assert.Equal(UI.SETTING, M.uiState);
        Assert.True(csData.Inst.GetBool(csWords.SFX) && csData.Inst.GetBool(csWords.MUSIC));
        // SFX and MUSIC saved as true turn sound off: the music is muted, BackBtn then plays
        // nothing, and after OnSFX false, ShopBtn plays sound0.
        Assert.True(M.sfxSc.bgmSource.mute);
        M.sfxSc.sfxSource.lastPlayed = null;
        Game.Run("send GameManager BackBtn");
        Assert.Null(M.sfxSc.sfxSource.lastPlayed);

        Game.Run("send GameManager OnSFX false", "send GameManager ShopBtn");
        Assert.Equal("sound0", M.sfxSc.sfxSource.lastPlayed.name);
    }

    [Fact]
    public void VideoWithNoAdReadyShowsTheToastInTheMachinesLanguage()
    {
        Game.Start();
        Assert.Contains("Toast: After a moment, please try again", Game.Output("send GameManager ShowAd"));
        Game.Start(null, "ko-KR");
        Assert.Contains("Toast: 잠시 후에 다시 시도해주세요", Game.Output("send GameManager ShowAd"));
    }

    [Fact]
    public void LeaderboardSignsInSendsTheBestsOnceAndShowsTheModesBoard()
    {
        Game.Start();
        csData.Inst.Set(csWords.RECORD, 5);
        csData.Inst.Set(csWords.ZIGZAG_RECORD, 6);
        Assert.Contains("signed in", Game.Output("send GameManager ShowLeaderboard"));
        Assert.True(csData.Inst.GetBool(csWords.HAVE_EVER_SIGN_IN));
        Assert.Contains("LEADERBOARD_ID_JUMP: best 5", Game.Output("send GameManager ShowLeaderboard"));

        csData.Inst.Set(csWords.RECORD, 9);
        Game.Run("send GameManager ModeSelect 0", "wait 0.5");
        // RECORD is now 9, yet the board still reports the 5 that was sent at sign-in.
        Assert.Contains("LEADERBOARD_ID_JUMP: best 5", Game.Output("send GameManager ShowLeaderboard"));
        Game.Run("send GameManager ModeSelect 1", "wait 0.5");
        Assert.Contains("LEADERBOARD_ID_ZIGZAG: best 6", Game.Output("send GameManager ShowLeaderboard"));
    }
}
