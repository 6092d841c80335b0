// Job tests of play: start screen, privacy popup, mode select, tutorial, the five modes, frenzy, levels,
// pause, restart, Continue and GameOver, each run through the player as a user would.
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Every test builds its own PlayerRun, and each Run call plays one script of steps joined by "; ".
/// A later Run on the same PlayerRun launches the app again over what the earlier launch saved,
/// which the privacy, tutorial, carousel and frenzy-reward tests rely on.
/// </summary>
public class JobsPlayTests
{
    // A straight swipe from the served ball scores; the slanted one misses. Both wait for the ball to fall.
    const string Goal = "swipe 375 260 375 700; wait 3", Miss = "swipe 375 260 600 500; wait 3";
    // The first Play runs the tutorial (Bounce has its own, the other modes share one): two throws, then Game.
    const string Tutorial = "swipe 375 260 375 700; wait 2; swipe 375 260 375 700; wait 3";
    /// <summary>
    /// Closes the privacy popup that the first launch shows over the start screen, so the following
    /// taps reach GameStart; later launches of the same run don't show it.
    /// </summary>
    const string Open = "tap OnCloseBtnClick; ";

    // Each screen the run printed, in order.
    static string[] Screens(string output) => output.Split("screen:").Skip(1).ToArray();

    /// <summary>
    /// Reads the fill amount printed for path on one screen. It takes the first line containing
    /// "fill &lt;path&gt;: " and parses the text after its last space with the invariant culture,
    /// so a printed 0.93 reads the same under any locale. First throws if the screen has no such
    /// line, which fails the test.
    /// </summary>
    static float Fill(string screen, string path)
    {
        string line = screen.Split('\n').First(l => l.Contains("fill " + path + ": "));
        return float.Parse(line.Substring(line.LastIndexOf(' ') + 1), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Joins the step the given number of times with "; " and no separator at either end, so
    /// callers add "; " around it; for example, Repeat(Goal, 2) gives "swipe 375 260 375 700; wait
    /// 3; swipe 375 260 375 700; wait 3".
    /// </summary>
    static string Repeat(string step, int times) => string.Join("; ", Enumerable.Repeat(step, times));

    [Fact]
    public void StartScreen_CarouselMovesTheModeAndShowsItsBest()
    {
        using var run = new PlayerRun();
        // The first launch plays the tutorial and one goal in the mode that Play starts. The
        // screens below come from a second launch, whose start screen shows that mode first.
        run.Run(Open + "tap playBtn; " + Tutorial + "; wait 2; " + Goal);
        // One right tap reaches the second mode, and three more (four in all) reach the fifth and
        // last, where rightBtn stops. Four left taps then bring the carousel back to the first
        // mode.
        var s = Screens(run.Run("screen; tap rightBtn; screen; tap rightBtn; tap rightBtn; tap rightBtn; screen; "
            + "tap leftBtn; tap leftBtn; tap leftBtn; tap leftBtn; screen"));
        // Time mode (first of the carousel) holds the 2 just scored; Count next to it has none.
        Assert.Contains("curMode/BestScore: 2", s[0]);
        Assert.Contains("button leftBtn: not interactable", s[0]);
        Assert.Contains("curMode/BestScore: 0", s[1]);
        Assert.Contains("button leftBtn: interactable", s[1]);
        Assert.Contains("button rightBtn: not interactable", s[2]);
        Assert.Contains("curMode/BestScore: 2", s[3]);
        Assert.Contains("button rightBtn: interactable", s[3]);
    }

    [Fact]
    public void PrivacyPopup_ShowsOnTheFirstLaunchOnly()
    {
        using var run = new PlayerRun();
        // The first screen is printed before the popup is closed, the second after it.
        var first = Screens(run.Run("screen; tap OnCloseBtnClick; screen"));
        Assert.Contains("panel PPT", first[0]);
        Assert.DoesNotContain("panel PPT", first[1]);
        Assert.Contains("panel GameStart", first[1]);
        // On a second launch of the same run the popup stays closed, so its dismissal outlives the
        // relaunch.
        var again = Screens(run.Run("screen"));
        Assert.Contains("panel GameStart", again[0]);
        Assert.DoesNotContain("panel PPT", again[0]);
    }

    [Fact]
    public void ModeSelect_OpensAndTheChosenModeIsPlayed()
    {
        using var run = new PlayerRun();
        // ModeSelect shows each mode's best and level, and backBtn returns to GameStart.
        // hundredBallBtn then starts Count mode, beginning with its tutorial.
        var s = Screens(run.Run(Open + "tap modelsBtn; screen; tap backBtn; screen; tap modelsBtn; tap hundredBallBtn; " + Tutorial + "; screen"));
        Assert.Contains("panel ModeSelect", s[0]);
        Assert.Contains("text score_hundred: 0", s[0]);
        Assert.Contains("text hundredBallBtn/Lv_Img/num: 1", s[0]);
        Assert.Contains("panel GameStart", s[1]);
        Assert.DoesNotContain("panel ModeSelect", s[1]);
        // Count mode: the tip board counts the ten balls.
        Assert.Contains("panel Game\n", s[2]);
        // The count is still 10 after the tutorial, so its two throws spend none of the balls.
        Assert.Contains("label Board/TipBoard/Colon: 10", s[2]);
    }

    [Fact]
    public void Tutorial_RunsOnTheFirstPlayOfEachKindThenReturnsToGame()
    {
        using var run = new PlayerRun();
        // There are five screens: at Play, after the first tutorial throw, after the second, on
        // entering Bounce through Pause, Home and ModeSelect, and after Bounce's tutorial.
        var s = Screens(run.Run(Open + "tap playBtn; screen; swipe 375 260 375 700; wait 2; screen; swipe 375 260 375 700; wait 3; screen; "
            + "tap OnPauseBtnClick; tap OnHomeBtnClick; tap modelsBtn; tap playBoardBtn; screen; " + Tutorial + "; screen"));
        Assert.Contains("label TutorialManager/tip: SWIPE THE BALL", s[0]);
        Assert.DoesNotContain("panel Game\n", s[0]);
        Assert.Contains("label TutorialManager/tip: Try again !", s[1]);
        Assert.Contains("panel Game\n", s[2]);
        Assert.DoesNotContain("TutorialManager", s[2]);
        // Bounce has its own tutorial, in the same run too.
        Assert.Contains("label TutorialManager/tip: SWIPE THE BALL", s[3]);
        Assert.Contains("panel Game\n", s[4]);
        Assert.DoesNotContain("TutorialManager", s[4]);
        // Relaunched: Play goes straight to Game.
        s = Screens(run.Run("tap playBtn; screen"));
        Assert.Contains("panel Game\n", s[0]);
        Assert.DoesNotContain("TutorialManager", s[0]);
    }

    [Fact]
    public void EndlessMode_GoalMissRetryAndGameOver()
    {
        using var run = new PlayerRun();
        // The screens come after a miss at score 0, after a goal, after a miss at score 2, and ten
        // seconds later.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap endlessBtn; " + Tutorial + "; " + Miss + "; screen; " + Goal + "; screen; "
            + Miss + "; screen; wait 10; screen"));
        // A miss at score 0 retries; a miss after scoring offers Continue, whose countdown ends the game.
        Assert.Contains("label Score: 0", s[0]);
        Assert.DoesNotContain("panel Continue", s[0]);
        Assert.Contains("label Score: 2", s[1]);
        Assert.Contains("panel Continue", s[2]);
        // The ten-second wait outlasts the Continue countdown, and the round ends on its own.
        Assert.Contains("panel GameOver", s[3]);
        Assert.Contains("text thisScoreText: 2", s[3]);
        // The round ends: its new best is reported once.
        Assert.Single(Regex.Matches(run.Log, "--report score"));
    }

    [Fact]
    public void TimeMode_GoalMissAndGameOverWhenTheClockRunsOut()
    {
        using var run = new PlayerRun();
        // Three goals in a row score 2 + 4 + 8 = 14 before the miss. wait 60 lets the clock run
        // out, and Play then starts a new round without a tutorial.
        var s = Screens(run.Run(Open + "tap playBtn; " + Tutorial + "; wait 2; " + Repeat(Goal, 3) + "; " + Miss + "; screen; wait 60; screen; "
            + "tap playBtn; wait 2; " + Goal + "; screen"));
        // A miss costs only time: the clock (60 s) runs from the first throw.
        Assert.Contains("label Score: 14", s[0]);
        Assert.Contains("label Board/TipBoard/Tens: 4", s[0]);
        Assert.DoesNotContain("panel Continue", s[0]);
        Assert.Contains("panel GameOver", s[1]);
        Assert.Contains("text thisScoreText: 14", s[1]);
        // From 10 points the board slid aside; the next round starts with it back in place.
        Assert.Contains("label Score: 2", s[2]);
    }

    [Fact]
    public void MultiMode_GoalMissRetryAndGameOver()
    {
        using var run = new PlayerRun();
        // Here Continue is closed with OnCloseBtnClick instead of waiting out its countdown.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap multiFrameBtn; " + Tutorial + "; " + Miss + "; screen; " + Goal + "; screen; "
            + Miss + "; screen; tap OnCloseBtnClick; screen"));
        Assert.Contains("label Score: 0", s[0]);
        Assert.DoesNotContain("panel Continue", s[0]);
        Assert.Contains("label Score: 2", s[1]);
        Assert.Contains("panel Continue", s[2]);
        // Closing Continue ends the round at once.
        Assert.Contains("panel GameOver", s[3]);
        Assert.Contains("text thisScoreText: 2", s[3]);
    }

    [Fact]
    public void CountMode_GoalMissAndGameOverAfterTenBalls()
    {
        using var run = new PlayerRun();
        // The ten balls are one goal, one miss and eight more throws: 1 + 1 + 8 = 10. The final
        // wait 2 lets the last ball land before the screen is printed.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap hundredBallBtn; " + Tutorial + "; " + Goal + "; screen; " + Miss + "; screen; "
            + Repeat("swipe 375 260 375 700; wait 2", 8) + "; wait 2; screen"));
        // Colon counts the balls left: 10 before the first throw and 9 after it.
        Assert.Contains("label Board/TipBoard/Colon: 9", s[0]);
        Assert.Contains("label Score: 2", s[0]);
        // A miss only spends a ball.
        Assert.Contains("label Board/TipBoard/Colon: 8", s[1]);
        Assert.DoesNotContain("panel Continue", s[1]);
        Assert.Contains("panel GameOver", s[2]);
        Assert.Contains("text thisScoreText: 16", s[2]);
    }

    [Fact]
    public void BounceMode_GoalMissRetryAndGameOver()
    {
        using var run = new PlayerRun();
        var s = Screens(run.Run(Open + "tap modelsBtn; tap playBoardBtn; " + Tutorial + "; " + Miss + "; screen; " + Goal + "; screen; "
            + Miss + "; screen; wait 10; screen"));
        Assert.Contains("label Score: 0", s[0]);
        Assert.DoesNotContain("panel Continue", s[0]);
        Assert.Contains("label Score: 2", s[1]);
        Assert.Contains("panel Continue", s[2]);
        Assert.Contains("panel GameOver", s[3]);
        Assert.Contains("text thisScoreText: 2", s[3]);
    }

    [Fact]
    public void Frenzy_MeterFillsWithGoalsThenDoublesThePointsUntilItRunsOut()
    {
        using var run = new PlayerRun();
        // Nine goals each print a screen (s[0] to s[8]), and a ten-second wait prints s[9]. Over
        // the first seven goals the score runs 2, 6, 14, 30, 62, 94, 126, each goal adding 32 once
        // the doubling reaches it.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap multiFrameBtn; " + Tutorial + "; " + Repeat(Goal + "; screen", 9) + "; wait 10; screen"));
        // Clean goals score 2, 4, 8, 16, then 32; each fills 2 of the 15 the meter needs at improve level 1.
        Assert.Contains("label Score: 126", s[6]);
        // Seven goals fill 7 × 2 = 14 of the 15 needed, which is 0.933, compared to two decimals
        // as 0.93.
        Assert.Equal(0.93f, Fill(s[6], "OnCrazyBtnClick/crazyProcessBar"), 2);
        // The eighth goal starts the frenzy: the meter counts its time down and a goal scores 64.
        Assert.Contains("label Score: 158", s[7]);
        // The eighth goal adds 32 (126 to 158). The ninth is the first scored inside the frenzy
        // and adds 64 (158 to 222).
        Assert.Contains("label Score: 222", s[8]);
        // The meter drains between these two screens as the frenzy time runs down.
        Assert.True(Fill(s[8], "OnCrazyBtnClick/crazyProcessBar") < Fill(s[7], "OnCrazyBtnClick/crazyProcessBar"));
        // Ten seconds later the frenzy is over and the meter is empty.
        Assert.Equal(0f, Fill(s[9], "OnCrazyBtnClick/crazyProcessBar"));
    }

    [Fact]
    public void LevelProgression_ScoreFillsTheModeAndImproveLevels()
    {
        using var run = new PlayerRun();
        // The screens come right after the tutorial, after sixteen goals, on GameOver after a miss
        // and closing Continue, and on ModeSelect.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap multiFrameBtn; " + Tutorial + "; screen; " + Repeat(Goal, 16) + "; screen; "
            + Miss + "; tap OnCloseBtnClick; screen; tap modelsBtn; screen"));
        Assert.Contains("text lvText: LEVEL 1", s[0]);
        Assert.Contains("text exp/Text: 0%", s[0]);
        // 510 points: level 1 needs 500 (10 carried of level 2's 1000), improve level 1 needs 450.
        Assert.Contains("label Score: 510", s[1]);
        Assert.Contains("text lvText: LEVEL 2", s[1]);
        // 10 of 1000 is 1%.
        Assert.Contains("text exp/Text: 1%", s[1]);
        Assert.Contains("text OnImproveBtnClick/improveLv: LVL 2", s[1]);
        Assert.Contains("text lvText: LEVEL 2", s[2]);
        // Only the mode played moves up: Multi shows level 2, while Endless stays at 1.
        Assert.Contains("text multiFrameBtn/Lv_Img/num: 2", s[3]);
        Assert.Contains("text endlessBtn/Lv_Img/num: 1", s[3]);
    }

    [Fact]
    public void FrenzyReward_OfferedOnEnteringAModeThatHadAFrenzy_VideoStartsIt()
    {
        using var run = new PlayerRun();
        // Eight goals reach the frenzy in Multi mode, as in the frenzy test. The next Run is a
        // fresh launch, and there Play brings up the reward panel.
        run.Run(Open + "tap modelsBtn; tap multiFrameBtn; " + Tutorial + "; " + Repeat(Goal, 8));
        var s = Screens(run.Run("tap playBtn; screen; tap ADCrazy; screen; " + Goal + "; screen"));
        Assert.Contains("text rewradPanel/numText: 3", s[0]);
        Assert.Contains("button rewradPanel/ADCrazy: interactable", s[0]);
        Assert.Contains("android: showVideo", run.Log);
        // The rewarded frenzy has no countdown and doubles the first goal.
        Assert.DoesNotContain("rewradPanel", s[1]);
        Assert.Equal(1f, Fill(s[1], "OnCrazyBtnClick/crazyProcessBar"));
        Assert.Contains("label Score: 4", s[2]);
        // The meter is still full after the goal, whereas the frenzy started by goals drained
        // between goals.
        Assert.Equal(1f, Fill(s[2], "OnCrazyBtnClick/crazyProcessBar"));
    }

    [Fact]
    public void Pause_SoundToggleAndHome()
    {
        using var run = new PlayerRun();
        // The screens show the pause panel, the game resumed after the sound is turned off, and
        // the start screen reached through a second pause and Home.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap endlessBtn; " + Tutorial + "; " + Goal + "; tap OnPauseBtnClick; screen; "
            + "tap OnVolumeBtnClick; tap OnContinueClick; screen; tap OnPauseBtnClick; tap OnHomeBtnClick; screen"));
        Assert.Contains("panel Pause", s[0]);
        Assert.DoesNotContain("panel Pause", s[1]);
        Assert.Contains("label Score: 2", s[1]);
        Assert.Contains("panel GameStart", s[2]);
        Assert.DoesNotContain("panel Game\n", s[2]);
        // Home ends the round, so no score label is left on the start screen.
        Assert.DoesNotContain("label Score", s[2]);
        // The sound is saved off.
        Assert.Contains("\"Voice\": 0", File.ReadAllText(run.Prefs));
    }

    [Fact]
    public void Restart_AsksForConfirmationThenRestarts()
    {
        using var run = new PlayerRun();
        // OnRefreshBtnClick opens the restartVerify prompt. There, OnContinueClick resumes the
        // round and OnRestartBtnClick restarts it.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap endlessBtn; " + Tutorial + "; " + Goal + "; tap OnRefreshBtnClick; screen; "
            + "tap OnContinueClick; screen; tap OnRefreshBtnClick; tap OnRestartBtnClick; screen; " + Goal + "; screen"));
        Assert.Contains("text restartVerify/restartTitle: Whether to restart?", s[0]);
        Assert.Contains("label Score: 2", s[0]);
        // Resume keeps the round; Restart starts it again.
        Assert.DoesNotContain("restartVerify", s[1]);
        Assert.Contains("label Score: 2", s[1]);
        Assert.DoesNotContain("restartVerify", s[2]);
        Assert.Contains("label Score: 0", s[2]);
        // The restarted round's first goal scores 2, as any first goal does.
        Assert.Contains("label Score: 2", s[3]);
    }

    [Fact]
    public void Continue_VideoReviveKeepsTheScoreAndServesANewBall()
    {
        using var run = new PlayerRun();
        // A goal then a miss opens Continue. ADCrazy there plays a rewarded video, which shows as
        // showVideo in the log, and revives the round.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap endlessBtn; " + Tutorial + "; " + Goal + "; " + Miss + "; screen; tap ADCrazy; screen; "
            + Goal + "; screen; " + Miss + "; screen"));
        Assert.Contains("panel Continue", s[0]);
        Assert.Contains("android: showVideo", run.Log);
        Assert.DoesNotContain("panel Continue", s[1]);
        Assert.Contains("label Score: 2", s[1]);
        // 4 = 2 + 2: after the miss, the next goal adds 2, like a round's first goal.
        Assert.Contains("label Score: 4", s[2]);
        // One revive a round: the next miss ends it.
        Assert.DoesNotContain("panel Continue", s[3]);
        // With no revive left, the miss goes straight to GameOver with the 4 scored.
        Assert.Contains("text thisScoreText: 4", s[3]);
    }

    [Fact]
    public void GameOver_ShowsScoreBestAndLevelBar_PlayAgain()
    {
        using var run = new PlayerRun();
        // The first round is three goals (2 + 4 + 8 = 14), a miss and Continue closed. Play then
        // starts a second round of one goal, a miss and Continue closed.
        var s = Screens(run.Run(Open + "tap modelsBtn; tap multiFrameBtn; " + Tutorial + "; " + Repeat(Goal, 3) + "; " + Miss
            + "; tap OnCloseBtnClick; screen; tap playBtn; screen; " + Goal + "; " + Miss + "; tap OnCloseBtnClick; screen"));
        Assert.Contains("text thisScoreText: 14", s[0]);
        Assert.Contains("text bestScoreText: 14", s[0]);
        Assert.Contains("text lvText: LEVEL 1", s[0]);
        // 14 of the 500 points that level 1 needs is 0.028, shown as 0.03.
        Assert.Contains("fill expImg: 0.03", s[0]);
        // playBtn from GameOver starts a new round of the same mode at score 0.
        Assert.Contains("panel Game\n", s[1]);
        Assert.Contains("label Score: 0", s[1]);
        Assert.Contains("text thisScoreText: 2", s[2]);
        Assert.Contains("text bestScoreText: 14", s[2]);
        // After the second round the total is 14 + 2 = 16 of 500, which is 3.2%, shown as 3%; so
        // the level bar adds up the scores of all rounds.
        Assert.Contains("text expImg/Text: 3%", s[2]);
    }
}
