/*
 * Plays Jump, Zigzag, Step back and Memory runs through Game's typed commands and checks scoring,
 * movement, the time gauge, gems, block pooling and the end of a run. RightTouch and WrongTouch
 * pick a side from the upcoming heights, so no test depends on the generated layout.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using MODE = csGameManager.MODE;

public class PlayTests
{
    /// <summary>
    /// Reads the current instance on every use, so it follows each fresh launch.
    /// </summary>
    static csGameManager M { get { return Game.Manager; } }

    [Fact]
    public void JumpRightTouchMovesScoresAndLaysTheNextBlock()
    {
        Game.Start();
        // With no Play call the run uses the first launch's mode, Jump. After the 0.6 s wait,
        // centerGo is at 2000 and five heights are queued.
        Game.Run("send GameManager TapToStart TapToStart", "wait 0.6");
        Assert.Equal(csGameManager.GAME_STATE.IDLE, M.gState);
        Assert.Equal(2000f, M.centerGo.transform.localPosition.x);
        Assert.Equal(5, M.HeightList.size);
        float time = M.Guage.CurTime;
        int next = M.HeightList[1];
        Vector3 cam = Camera.main.transform.position;
        Assert.Equal(1.25f, Camera.main.orthographicSize);

        Game.Run(Game.RightTouch(), "wait 0.2");
        Assert.Equal(1, M.Record);
        Assert.Equal(cam.x + 0.3f, Camera.main.transform.position.x, 3);
        Assert.Equal(0.3f, M.unitSc.CatTf.position.x, 3);
        Assert.Equal(next * 0.3f, M.unitSc.CatTf.position.y, 3);
        // Over the touch and the wait the gauge nets 0.2 − 13/60 ≈ −0.017 s, so it ends slightly
        // below its earlier value.
        Assert.Equal(time + 0.2f - 13 / 60f, M.Guage.CurTime, 3);
        Assert.Equal(5, M.HeightList.size);
        Assert.Equal(0.6f, M.GetNextRow(), 3);
    }

    // A jump onto a level step hangs, a run at a higher one bumps: either ends the run.
    static string JumpDeath(bool level)
    {
        // Each call launches afresh, so one test can compare a level death with a step-up death.
        Game.Start();
        Game.Play(MODE.JUMP);
        while ((M.HeightList[0] == M.HeightList[1]) != level) Game.Run(Game.RightTouch());
        int score = M.Record;
        Game.Run(Game.WrongTouch());
        // The state is read straight after the wrong touch: HANG on a level step, GICK on a higher
        // one.
        string state = M.unitSc.GetComponent<Animator>().state;
        Game.Run(Game.RightTouch());
        Assert.Equal(score, M.Record);
        Assert.True(M.endingGo.activeSelf);
        return state;
    }

    [Fact]
    public void JumpWrongTouchEndsTheRun()
    {
        Assert.Equal("HANG", JumpDeath(true));
        Assert.Equal("GICK", JumpDeath(false));
    }

    [Fact]
    public void ZigzagMatchingTurnMovesOnAndTheOtherFalls()
    {
        Game.Start();
        Game.Play(MODE.ZIGZAG);
        Assert.Equal("Now : Zigzag", Game.Label("CurrentModeLbl"));
        // A first height of 1 sends the turn along x with the cat yawed to 90°. Any other value
        // sends it along z at 0°.
        bool alongX = M.HeightList[0] == 1;
        Game.Run(Game.RightTouch(), "wait 0.2");
        Assert.Equal(1, M.Record);
        Assert.Equal(alongX ? new Vector3(0.3f, 0f, 0f) : new Vector3(0f, 0f, 0.3f), M.unitSc.CatTf.position);
        Assert.Equal(alongX ? 90f : 0f, M.unitSc.CatTf.localEulerAngles.y);

        // After the wrong turn and a second of falling, the cat is below −1 and the score of 1 is
        // saved as the Zigzag best.
        Game.Run(Game.WrongTouch(), "wait 1");
        Assert.Equal("FALL", M.unitSc.GetComponent<Animator>().state);
        Assert.True(M.unitSc.CatTf.position.y < -1f);
        Assert.Equal(1, csData.Inst.GetInt(csWords.ZIGZAG_RECORD));
        Assert.Equal("1", M.bestLbl.text);
    }

    // Holds for the gap plus offBy seconds (one unit a second), releases and lets the run land.
    static string StepBack(float offBy)
    {
        Game.Start();
        Game.Play(MODE.STEP_BACK);
        float[] x = M.modeStepBack.XBlockList;
        // Invariant formatting keeps a decimal point in the wait command whatever the current
        // culture.
        string hold = (x[1] - x[0] + offBy).ToString(CultureInfo.InvariantCulture);
        Game.Run("press", "wait " + hold, "release", "wait 1.5");
        return M.Record + " " + csObjectPool.Inst.GetHUD().GetComponent<UILabel>().text;
    }

    [Fact]
    public void StepBackScoresByHowCloseTheRunIsToTheGap()
    {
        // Landing 0.15 past the gap scores 1. Stopping 0.3 short scores nothing, leaves the HUD
        // empty and falls, which ends the run.
        Assert.Equal("1 +1", StepBack(0.15f));
        Assert.Equal("0 ", StepBack(-0.3f));
        Assert.Equal("FALL", M.unitSc.GetComponent<Animator>().state);
        Assert.True(M.endingGo.activeSelf);

        // An exact hold scores a perfect 3. The cat then stands at the first entry of the re-read
        // list, and the next gap is 0.6 to 1.5 units.
        Assert.Equal("3 PERFECT+3", StepBack(0f));
        float[] x = M.modeStepBack.XBlockList;
        Assert.Equal(x[0], M.unitSc.CatTf.position.x, 3);
        Assert.InRange(x[1] - x[0], 0.6f, 1.5f);
        Assert.Equal(x[1], M.BlockList[7].transform.position.x);
        Assert.Equal(x[0] - 1.8f, M.BlockList[6].transform.position.x, 3);
        Assert.Equal(0f, M.BlockList[6].transform.position.y);
        Assert.False(M.endingGo.activeSelf);
    }

    [Fact]
    public void StepBackHoldStopsSixStepsBehind()
    {
        Game.Start();
        Game.Play(MODE.STEP_BACK);
        // Held with no release, the cat walks back and stops near −1.8, which is six steps of 0.3.
        Game.Run("press", "wait 3");
        Assert.Equal("BACK", M.unitSc.GetComponent<Animator>().state);
        Assert.Equal(-1.8f, M.unitSc.CatTf.position.x, 1);
    }

    [Fact]
    public void MemoryHidesTheRouteUntilAMarkerAndAWrongTurnFalls()
    {
        Game.Start();
        Game.Play(MODE.MEMORY);
        // A memory run queues 77 heights and 13 markers, and 64 of the first 99 blocks show the
        // route before any touch.
        Assert.Equal(77, M.HeightList.size);
        int markers = Object.FindObjectsOfType<Transform>().Count(t => t.name == "Memory(Clone)");
        Assert.Equal(13, markers);
        Assert.Equal(64, Enumerable.Range(0, 99).Count(i => M.BlockList[i].activeSelf));

        // The first touch hides every block. After three more touches, the first block shows
        // again.
        Game.Run(Game.RightTouch());
        Assert.Equal(0, Enumerable.Range(0, 99).Count(i => M.BlockList[i].activeSelf));
        for (int i = 0; i < 3; i++) Game.Run(Game.RightTouch());
        Assert.True(M.BlockList[0].activeSelf);

        Game.Run(Game.WrongTouch(), "wait 1");
        Assert.Equal("FALL", M.unitSc.GetComponent<Animator>().state);
        Assert.Equal(4, csData.Inst.GetInt(csWords.MEMORY_RECORD));
    }

    [Fact]
    public void GaugeDrainsFlashesCapsAndEndsTheRunAtZero()
    {
        Game.Start();
        Game.Play(MODE.JUMP);
        // The gauge drains one unit a second, and the bar fills to CurTime over 30.
        float time = M.Guage.CurTime;
        Game.Run("wait 1");
        Assert.Equal(time - 1f, M.Guage.CurTime, 3);
        Assert.Equal(M.Guage.CurTime / 30f, M.Guage.timeBarSpr.fillAmount, 3);

        // A touch near the top caps the gauge at 30 and flashes the bar cyan, and it turns white
        // again within 0.1 s.
        M.Guage.CurTime = 29.95f;
        Game.Run(Game.RightTouch());
        Assert.Equal(30f, M.Guage.CurTime);
        Assert.Equal(Color.cyan, M.Guage.timeBarSpr.color);
        Game.Run("wait 0.1");
        Assert.Equal(Color.white, M.Guage.timeBarSpr.color);

        M.Guage.CurTime = 0.05f;
        Game.Run("wait 0.1");
        Assert.True(M.endingGo.activeSelf);
        Assert.Equal("SLEEP", M.unitSc.GetComponent<Animator>().state);

        // In a Step back run the bar is hidden, and the gauge reads 27 after a second.
        Game.Play(MODE.STEP_BACK);
        Game.Run("wait 1");
        Assert.Equal(27f, M.Guage.CurTime);
        Assert.False(M.Guage.timeBarSpr.gameObject.activeSelf);
    }

    [Fact]
    public void GemOnTheReachedBlockCountsRisesAndHides()
    {
        Game.Start();
        // This is set after Start, because Start resets the chance to 0.015, so the first block
        // surely carries a gem. The first launch's 7 gems then become 8.
        csData.gemChance = 1f;
        Game.Play(MODE.JUMP);
        GameObject gem = M.GemList[0];
        float y = gem.transform.position.y;
        Game.Run(Game.RightTouch(), "wait 0.3");
        Assert.Equal(8, csData.Inst.Gem);
        Assert.Equal("8", M.gemLbl.text);
        Assert.Equal(y + 0.3f, gem.transform.position.y, 3);
        Assert.False(gem.activeSelf);
    }

    [Fact]
    public void BlocksTwoUnitsBehindHideAndGoBackToThePool()
    {
        Game.Start();
        Game.Play(MODE.JUMP);
        Transform first = Object.FindObjectsOfType<csBlock>().Single(b => b.transform.position.x == 0f).transform;
        for (int i = 0; i < 8; i++) Game.Run(Game.RightTouch());
        // After eight steps and a wait, no block is two or more units behind the cat, blocks
        // remain ahead, and the pool hands out the first block again.
        Game.Run("wait 1.1");
        float cat = M.unitSc.CatTf.position.x;
        Assert.DoesNotContain(Object.FindObjectsOfType<csBlock>(), b => cat - b.transform.position.x >= 2f);
        Assert.Contains(Object.FindObjectsOfType<csBlock>(), b => b.transform.position.x > cat);
        Assert.Same(first, csObjectPool.Inst.GetBlock());
    }

    [Fact]
    public void RunEndShowsScoreBestAndNewAndSendsTheBest()
    {
        Game.Start();
        Game.Play(MODE.JUMP);
        // Two right touches and then a wrong one give a score and best of 2, show the new-best
        // marker and save the record.
        Game.Run(Game.RightTouch());
        Game.Run(Game.RightTouch());
        Game.Run(Game.WrongTouch());
        Assert.Equal("2", M.curLbl.text);
        Assert.Equal("2", M.bestLbl.text);
        Assert.True(M.newGo.activeSelf);
        Assert.Equal(2, csData.Inst.GetInt(csWords.RECORD));
        Assert.Contains("LEADERBOARD_ID_JUMP: best 2", Game.Output("send GameManager ShowLeaderboard"));

        // Play reloads without a new launch, so the saved best of 2 stays above the new score of 1
        // and the marker stays hidden.
        Game.Play(MODE.JUMP);
        Game.Run(Game.RightTouch());
        Game.Run(Game.WrongTouch());
        Assert.Equal("1", M.curLbl.text);
        Assert.Equal("2", M.bestLbl.text);
        Assert.False(M.newGo.activeSelf);
    }
}
