/*
 * Drives the game headlessly through Program with text commands such as click, wait, touch and
 * key. Each test then checks the scene state and the lines written to the console. Every test
 * instance points PlayerPrefs at a fresh temp file and captures Console output, and Dispose undoes
 * both, so saved scores and logs do not carry from one test to another. StartGame saves a best
 * score before launching so the tip is skipped. Place forces the first row into a known spot with
 * a chosen shape, so collision and scoring cases finish in a few frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays through the player's own scene and commands, with PlayerPrefs in a file of its own.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects every console line for the whole test and is never cleared, so Play and Contains
    /// checks see output from Launch onwards.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Kept before redirection so Dispose can restore the real console.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public GameTests()
    {
        // A fresh file per test means HistoryScore and the mute setting start unset unless a test
        // saves them first.
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // Deletes the temp file so this test's prefs go with it.
        File.Delete(PlayerPrefs.path);
    }

    string Play(params string[] commands)
    {
        // Commands run in order; the returned string is the entire log since the constructor, not
        // only these commands' output.
        foreach (string command in commands) Program.Run(command);
        return log.ToString();
    }

    /// <summary>With a best score saved no tip shows, so play begins the frame after the click.</summary>
    void StartGame()
    {
        // Any saved best skips the tip, which otherwise holds play back for roughly 250 to 270
        // frames.
        PlayerPrefs.SetInt("HistoryScore", 5);
        Program.Launch();
        Play("click start", "wait 2");
    }

    static GameObject[] Shapes(BlockControl r) { return new[] { r.bigBlock, r.littleBolck, r.leftBlock, r.rightBlock, r.doubleBlock }; }

    /// <summary>Puts the first row just above the cubes, with this shape alone or with none.</summary>
    static void Place(GameObject shape)
    {
        BlockControl row = Program.rows[0];
        // At most one shape stays active; with a null shape none does, because s == null is false
        // for every child.
        foreach (GameObject s in Shapes(row)) s.SetActive(s == shape);
        // From -4.2 a big block hits the cubes within 15 frames, and an empty row is scored within
        // 30, in the tests below.
        row.transform.position = new Vector3(0, -4.2f, -2);
    }

    [Fact]
    public void LaunchShowsTheSavedBestAndStartsTheSdks()
    {
        PlayerPrefs.SetInt("HistoryScore", 12);
        Program.Launch();
        Assert.Equal("12", Program.start.bestText.text);
        // FinalText shows 0 before any game has ended.
        Assert.Equal("0", Program.start.FinalText.text);
        foreach (string line in new[] { "(0.0, 0.0, 0.0, 1.0)", "UMGameAgent.init(", "UMGameAgent.startLevel(Game)",
            "UMGameAgent.onResume(", "currentActivity.initShare(YOUR_UMENG_APP_KEY" })
            Assert.Contains(line, log.ToString());
    }

    [Fact]
    public void AFirstGameShowsTheTipForAboutFourSeconds()
    {
        Program.Launch();
        // Twenty frames in, the start screen is hidden and the tip is up.
        Play("click start", "wait 20");
        Assert.False(Program.start.gameObject.activeSelf);
        Assert.True(Program.game.tip.activeSelf);
        // At 250 frames the cubes are still hidden, and by 270 the tip is gone, so the tip lasts
        // between those two counts.
        Play("wait 230");
        Assert.False(Program.game.leftCube.activeSelf);
        Play("wait 20");
        Assert.False(Program.game.tip.activeSelf);
        Assert.True(Program.game.leftCube.activeSelf && Program.game.rightCube.activeSelf && Program.game.chain.activeSelf);
        Assert.Equal("0", Program.game.scoreText.text);
        // Starting a game resets the shared static speed to the game's own Speed.
        Assert.Equal(Program.game.Speed, GameManager.speed);
        Assert.Contains("sound game", log.ToString());
    }

    [Fact]
    public void WithABestScoreSavedPlayBeginsAtOnce()
    {
        PlayerPrefs.SetInt("HistoryScore", 5);
        Program.Launch();
        Play("click start", "wait 1");
        Assert.False(Program.game.tip.activeSelf);
        Assert.True(Program.game.leftCube.activeSelf);
    }

    [Fact]
    public void RowsFallAtTheSpeedAndComeBackAtTheTopWithOneShape()
    {
        StartGame();
        BlockControl row = Program.rows[0];
        float y = row.transform.position.y;
        Play("wait 60");
        // Sixty frames move a row by exactly GameManager.speed, to three decimals.
        Assert.Equal(y + GameManager.speed, row.transform.position.y, 3);
        // One frame from -7.99 carries the row past its limit, and it is recycled to y 17.
        row.transform.position = new Vector3(0, -7.99f, -2);
        Play("wait 1");
        Assert.Equal(17, row.transform.position.y);
        Assert.Single(Shapes(row), s => s.activeSelf);
    }

    [Fact]
    public void TouchesAndArrowKeysMoveThePair()
    {
        StartGame();
        // Each check applies one input, waits 30 frames for the pair to get there, and compares
        // both x positions to three decimals.
        void Check(string command, float left, float right)
        {
            Play(command, "wait 30");
            Assert.Equal(left, Program.game.leftCube.transform.position.x, 3);
            Assert.Equal(right, Program.game.rightCube.transform.position.x, 3);
        }
        // At rest the cubes sit at -0.3 and 0.3; touch R shifts both by +1, touch L by -1, both
        // touches spread them to ±1.3, and key right acts like touch R.
        Check("touch R", 0.7f, 1.3f);
        Check("touch L", -1.3f, -0.7f);
        Check("touch L R", -1.3f, 1.3f);
        Check("release", -0.3f, 0.3f);
        Check("key right", 0.7f, 1.3f);
        Check("release", -0.3f, 0.3f);
        Assert.Contains("sound move", log.ToString());
    }

    [Fact]
    public void EachShapeIsPassedByItsMove()
    {
        // Pairs each shape with the pose that gets past it: big needs the spread pair, left a
        // right shift, right a left shift, and little and double the resting pose.
        foreach (var (shape, move) in new[] { ("big", "touch L R"), ("little", "release"), ("left", "touch R"), ("right", "touch L"), ("double", "release") })
        {
            StartGame();
            // Twenty frames let the pair reach its pose before the row is placed.
            Play(move, "wait 20");
            Place(Shapes(Program.rows[0]).First(s => s.name == shape));
            Play("wait 40");
            // The shape name is the failure message, telling which case failed.
            Assert.True(Program.game.scoreText.text == "1", shape);
        }
    }

    [Fact]
    public void APassedRowScoresAndEveryTenthPointSpeedsUp()
    {
        StartGame();
        Place(null);
        // With 9 set, the next pass is the tenth point: the text becomes 10 and speed rises by
        // accNum once.
        Program.game.scoreNum = 9;
        Play("wait 30");
        Assert.Equal("10", Program.game.scoreText.text);
        Assert.Equal(Program.game.Speed + Program.game.accNum, GameManager.speed);
        Assert.Contains("sound tenGoal", log.ToString());
    }

    [Fact]
    public void BrushingASlideLightsTheSparksUntilItIsPassed()
    {
        StartGame();
        Place(Program.rows[0].littleBolck);
        Cube left = Program.game.leftCube.GetComponent<Cube>();
        // Within 12 frames the left cube brushes the little block, so both particle systems emit
        // and its audio plays.
        Play("wait 12");
        Assert.Equal("emitting", left.UpPar.state);
        Assert.Equal("emitting", left.LowPar.state);
        Assert.True(left.audio.isPlaying);
        Assert.Contains("sound cicici", log.ToString());
        // After 30 more frames the row is past, so the sparks are stopping and the sound is off.
        Play("wait 30");
        Assert.Equal("stopping", left.UpPar.state);
        Assert.Equal("stopping", left.LowPar.state);
        Assert.False(left.audio.isPlaying);
    }

    [Fact]
    public void TheChainStretchesWithTheCubes()
    {
        StartGame();
        Play("touch L R", "wait 30");
        // With the cubes at ±1.3 the line's y scale is 2.6, the gap between them, while x stays 1.
        Assert.Equal(1f, Program.chain.scales["line"].x);
        Assert.Equal(2.6f, Program.chain.scales["line"].y, 3);
    }

    [Fact]
    public void ACrashEndsTheGameAndBringsTheStartScreenBack()
    {
        StartGame();
        Place(Program.rows[0].bigBlock);
        // 7 beats the saved 5, so the crash stores 7 as the new best.
        Program.game.scoreNum = 7;
        Play("wait 15");
        Assert.Contains("sound bomb", log.ToString());
        // On the hit the cube is hidden, speed drops to 0 and the camera is moved off the origin.
        Assert.False(Program.game.leftCube.renderer.enabled);
        Assert.Equal(0, GameManager.speed);
        Assert.Equal(7, PlayerPrefs.GetInt("HistoryScore"));
        Assert.NotEqual(new Vector3(), Program.game.cameraObj.transform.position);
        // Sixty more frames put the camera back and return to the start screen, with best and
        // final both 7 and the menu clip set.
        Play("wait 60");
        Assert.Equal(new Vector3(), Program.game.cameraObj.transform.position);
        Assert.False(Program.game.leftCube.activeSelf);
        Assert.True(Program.start.gameObject.activeSelf);
        Assert.Equal("7", Program.start.bestText.text);
        Assert.Equal("7", Program.start.FinalText.text);
        Assert.Equal(Program.game.menu, Program.game.audio.clip);
        Play("click start", "wait 1");
        Assert.True(Program.game.leftCube.activeSelf);
        // Restarting puts the first row back at y 10.
        Assert.Equal(10, Program.rows[0].transform.position.y, 0);
    }

    [Fact]
    public void MuteTogglesSoundAndLastsToTheNextLaunch()
    {
        Program.Launch();
        Play("click mute");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("UI-M1", Program.game.muteImage.spriteName);
        // Mute is kept in PlayerPrefs, so a second Launch still shows UI-M1.
        Program.Launch();
        Assert.Equal("UI-M1", Program.game.muteImage.spriteName);
        Play("click mute");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("UI-M2", Program.game.muteImage.spriteName);
    }

    [Fact]
    public void ShareSendsTheSavedBestAndHearsBack()
    {
        PlayerPrefs.SetInt("HistoryScore", 42);
        Program.Launch();
        string log = Play("click share");
        Assert.Matches(@"currentActivity\.openShare\(.*42.*\)", log);
        Assert.Contains("UnityShareCallBackSuccess", log);
    }

    [Fact]
    public void FeedbackOpensUmengFeedback()
    {
        Program.Launch();
        Assert.Contains("currentActivity.ShowFeedback()", Play("click feedback"));
    }

    [Fact]
    public void DemoButtonsShareFeedbackAndPayUnpaid()
    {
        Program.Launch();
        // The demo pay request is expected to fail: PayFailed appears and PaySuccess never does.
        string log = Play("gui Share", "gui Feedback", "gui MMPay");
        Assert.Contains("currentActivity.openShare(分享内容, 标题)", log);
        Assert.Contains("currentActivity.ShowFeedback()", log);
        Assert.Contains("currentActivity.purchases(YOUR_MM_PAY_CODE)", log);
        Assert.Contains("PayFailed", log);
        Assert.DoesNotContain("PaySuccess", log);
    }

    [Fact]
    public void PauseResumeAndEscapeReachUmeng()
    {
        // Main reads commands from standard input; after escape, onKillProcess must be the last
        // line, so the trailing show never prints.
        Console.SetIn(new StringReader("pause\nresume\nkey escape\nwait 5\nshow\n"));
        Program.Main();
        string log = this.log.ToString();
        Assert.Matches(@"onPause\(.*\n.*onResume\(com.unity3d.player.UnityPlayer.currentActivity, YOUR_UMENG_APP_KEY, 360\)", log);
        // Exactly one onPause, followed on the next line by onResume with its three arguments.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(log, @"onPause\("));
        Assert.EndsWith("UMGameAgent.onKillProcess(com.unity3d.player.UnityPlayer.currentActivity)" + Environment.NewLine, log);
        Assert.DoesNotContain("screens:", log);
    }

    [Fact]
    public void RankBoardCallsReachTheActivity()
    {
        // Arguments are expected to pass through unchanged, with bools printed as True and False.
        SSWPlatform.InitSSW("app", "secret");
        SSWPlatform.ReportScore("12");
        SSWPlatform.ShowRank();
        SSWPlatform.ShowRank(true);
        SSWPlatform.ShowRank(false, "week");
        foreach (string call in new[] { "SSWInit(app, secret)", "SSWUpdateScore(12)", "SSWShowRank()", "SSWShowRank(True)", "SSWShowRank(False, week)" })
            Assert.Contains("currentActivity." + call, log.ToString());
    }

    [Fact]
    public void AdsCallsReachTheActivity()
    {
        EasySDK.CallInitAds(3);
        EasySDK.CallShowAds();
        EasySDK.CallHideAds();
        foreach (string call in new[] { "initAds(3)", "showAds()", "hideAds()" })
            Assert.Contains("currentActivity." + call, log.ToString());
    }
}
