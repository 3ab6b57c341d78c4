/*
 * Checks launch-time behaviour: what a first launch grants, which language the culture picks, the
 * menu layout, browsing and choosing cats, choosing a mode, and a second launch from the same save
 * file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstLaunchGrantsOnceAndFollowsTheMachinesLanguage()
    {
        Game.Start();
        // A first launch stores the device id and 7 gems, and sets cat 2 as both the last and an
        // unlocked character.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, csData.Inst.GetString(csWords.CRYPTO));
        Assert.Equal(7, csData.Inst.Gem);
        Assert.Equal(2, csData.Inst.GetInt(csWords.LAST_CHAR));
        Assert.True(csData.Inst.GetBool(csWords.IS_CHARA_UNLOCKED + 2));
        // An empty culture name gives English, and a ko-KR launch switches the labels to Korean.
        Assert.Equal(LanguageUID.ENGLISH, Linguist.Inst.currentLanguage);
        Assert.Equal("Sound effects", Game.Label("SFXLabel"));

        Game.Start(null, "ko-KR");
        Assert.Equal(LanguageUID.KOREAN, Linguist.Inst.currentLanguage);
        Assert.Equal("효과음", Game.Label("SFXLabel"));
    }

    [Fact]
    public void MenuShowsTheSavedCatModeAndGems()
    {
        Game.Start();
        csGameManager m = Game.Manager;
        // The menu shows the saved cat, places the holder and cat 3's slot at fixed offsets, and
        // shows the 7 gems and the buy label.
        Assert.Equal("cat2(Clone)", m.unitSc.name);
        Assert.Equal(new Vector3(-200f, 0f, -100f), m.charaHolder.localPosition);
        Assert.Equal(new Vector3(300f, 0f, 0f), m.charaHolder.FindChild("3").localPosition);
        Assert.Equal("7", m.gemLbl.text);
        Assert.Equal("Buy\r\n", m.payLbl.text);
        Assert.Equal("Jump", Game.Label("LeftHandTutorLabel"));
        Assert.Equal("Run", Game.Label("RightHandTutorLabel"));
        Assert.Equal("Now : Jump", Game.Label("CurrentModeLbl"));
    }

    [Fact]
    public void CharacterSelectSlidesTheButtonAndGoStartsWithTheCat()
    {
        Game.Start();
        // Browsing locked cat 3 slides the select button away to −2000 and enlarges that cat to
        // 720.
        Game.Run("send 3 OnTriggerEnter Detector", "wait 0.5");
        Assert.Equal(-2000f, Game.Manager.selectGo.transform.localPosition.x);
        Assert.Equal(Vector3.one * 720f, Game.Manager.charaHolder.FindChild("3").FindChild("cu_cat").localScale);
        // A run started after browsing the locked cat is the saved cat's, and so is the next.
        Game.Run("send GameManager TapToStart TapToStart", "wait 0.6");
        // A wrong touch, the fall and Escape bring the game back to the menu.
        Game.Run(Game.WrongTouch(), "wait 1.5", "key escape", "wait 0.1");
        Assert.Equal("cat2(Clone)", Game.Manager.unitSc.name);
        Assert.Equal(2, csData.Inst.GetInt(csWords.LAST_CHAR));

        // Once cat 3 is unlocked, the button returns to 0 and Go starts with cat 3, saving it as
        // the last cat.
        csData.Inst.Set(csWords.IS_CHARA_UNLOCKED + 3, true);
        Game.Run("send 3 OnTriggerEnter Detector", "wait 0.5");
        Assert.Equal(0f, Game.Manager.selectGo.transform.localPosition.x);
        Game.Run("send GameManager Go", "wait 0.1");
        Assert.Equal("cat3(Clone)", Game.Manager.unitSc.name);
        Assert.Equal(3, csData.Inst.GetInt(csWords.LAST_CHAR));
    }

    [Fact]
    public void ModeSelectListsTheOtherModesAndReloadsIntoOne()
    {
        Game.Start();
        Game.Run("send GameManager ModeBtn", "wait 0.6");
        Assert.Equal(csGameManager.UI_STATE.MODE, Game.Manager.uiState);
        // The labels list the three modes other than the current Jump, each named by its number.
        Assert.Equal(new[] { "1 Zigzag", "2 Step back", "3 Memory" },
            System.Array.ConvertAll(Game.Manager.modeLbls, l => l.name + " " + l.text));

        Game.Run("send GameManager ModeSelect 3", "wait 0.1");
        Assert.Equal(csGameManager.MODE.MEMORY, Game.Manager.mode);
        Assert.Equal("Now : Memory", Game.Label("CurrentModeLbl"));
    }

    [Fact]
    public void SecondLaunchKeepsTheSavedDataAndGrantsNothing()
    {
        // Both launches use one temp file, so the second shows what the first set, with no new
        // grant: 12 gems, cat 0 and Zigzag.
        string file = Path.GetTempFileName();
        Game.Start(file);
        csData.Inst.Set(csWords.GEM, 12);
        csData.Inst.Set(csWords.LAST_CHAR, 0);
        csData.Inst.Set(csWords.MODE, 1);

        Game.Start(file);
        File.Delete(file);
        Assert.Equal(12, csData.Inst.Gem);
        Assert.Equal("cat0(Clone)", Game.Manager.unitSc.name);
        Assert.Equal(csGameManager.MODE.ZIGZAG, Game.Manager.mode);
    }
}
