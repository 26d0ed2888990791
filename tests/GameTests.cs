/*
 * xUnit tests that build the real scenes through Scenes.Register and step the stub engine frame by
 * frame, judging the game's scripts by what they leave in labels, transforms, sprites and printed
 * sound lines. The engine keeps its state in static classes, so the constructor resets the prefs
 * file, the random seed, the quit flag and console capture before each test, and the assembly
 * attribute stops tests from running at the same time. Each test starts from Load or PlayTo, which
 * replace whatever scene the previous test left.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the scenes that the start builds and runs frames through the engine's stand-in.
public class GameTests
{
    /// <summary>
    /// Captures console output so that sound playback can be checked from the Sound: lines that
    /// AudioSource.Play prints.
    /// </summary>
    readonly StringWriter console = new StringWriter();

    public GameTests()
    {
        // A fresh prefs file in the temp folder makes GetInt return 0 for every key, so Mute
        // starts off and the user's own file is left alone.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs");
        File.Delete(PlayerPrefs.path);
        // A fixed seed makes balloon types and any other random choice repeat from run to run,
        // which the colour checks rely on.
        Random.InitState(1);
        Player.Quit = false;
        Console.SetOut(console);
        Scenes.Register();
    }

    /// <summary>
    /// The extra frame runs every Start, so labels and spawners are set up before a test looks at
    /// them.
    /// </summary>
    static void Load(string scene)
    {
        Player.Load(scene);
        Player.Frame(false);
    }

    static string Text(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text;
    static ScoreTracking Score => Object.FindObjectsOfType<ScoreTracking>()[0];
    static BasicBalloon[] Balloons => Object.FindObjectsOfType<BasicBalloon>();
    static HitBall[] Balls => Object.FindObjectsOfType<HitBall>();
    /// <summary>
    /// Rounding the x scale times ten gives whole power values, so 6.2 reads as 62.
    /// </summary>
    static float Power => (float)Math.Round(GameObject.FindGameObjectWithTag("PowerBar").transform.localScale.x * 10);
    static string Penguin => GameObject.FindGameObjectWithTag("Penguin").GetComponent<Animator>().runtimeAnimatorController.name;
    /// <summary>
    /// The full object list is searched because the tag lookup skips inactive objects.
    /// </summary>
    static bool PenguinPopShows => Player.Objects.Single(g => g.name == "PenguinPop").activeSelf;

    // Brings the ball onto the balloon; the physics reports the hit in the next frame.
    static void Hit(HitBall ball, BasicBalloon balloon)
    {
        ball.transform.position = balloon.transform.position;
        // Physics compares overlaps with the previous frame's set, so the ball moved onto the
        // balloon counts as a new contact in this frame.
        Player.Frame(false);
    }

    /// <summary>
    /// Seven seconds clear the instructions, then balloonPopped is called once per balloon of each
    /// finished level. PlayTo(3), for example, calls it 10 and then 15 times, and PlayTo(5) calls
    /// it 75 times.
    /// </summary>
    static void PlayTo(int level)
    {
        Load("LevelOne");
        Player.Run(7, false);
        foreach (int needed in new[] { 10, 15, 20, 30 }.Take(level - 1))
        {
            for (int i = 0; i < needed; i++) Score.balloonPopped();
        }
        // One more frame lets the level change take effect before the test reads the labels.
        Player.Frame(false);
    }

    [Fact]
    public void MenuBalloonsAppearEveryTwoSecondsDriftLeftBehindTheMenuAndAreRemovedPastTheLeftEdge()
    {
        Load("Main Menu");
        BasicBalloon first = Balloons.Single();
        Vector3 start = first.transform.position;
        // The first balloon is expected near the spawner at x 19, after 2 s a second one has come,
        // and by 40 s the first has drifted past the left edge.
        Assert.InRange(start.x, 18, 20);
        Player.Run(2, false);
        Assert.Equal(2, Balloons.Length);
        Assert.True(first.transform.position.x < start.x);
        Player.Run(38, false);
        Assert.DoesNotContain(first, Balloons);
        Assert.All(Balloons, b => Assert.Equal(3, b.transform.position.z));
        Assert.True(Balloons.Select(b => b.CurrentBalloonType).Distinct().Count() > 1);
    }

    [Fact]
    public void PlayLoadsLevelOne()
    {
        Load("Main Menu");
        Object.FindObjectsOfType<MainMenuController>()[0].LoadLevelOne();
        Player.Frame(false);
        Assert.Equal("LevelOne", Player.Scene);
    }

    [Fact]
    public void ExitQuits()
    {
        Load("Main Menu");
        Object.FindObjectsOfType<MainMenuController>()[0].ExitGame();
        Assert.True(Player.Quit);
    }

    [Fact]
    public void MuteTurnsEverySoundOffAndHoldsInTheOtherSceneAndAtTheNextStart()
    {
        Load("Main Menu");
        // Mute is set in the menu and then checked after loading LevelOne, so it has to survive
        // the scene change through the Mute pref.
        Object.FindObjectsOfType<SoundControl>()[0].muteCheck();
        Load("LevelOne");
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.True(s.mute));
        Assert.Equal("muted", GameObject.FindGameObjectWithTag("MuteButton").GetComponent<Button>().image.overrideSprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
        Object.FindObjectsOfType<SoundControl>()[0].muteCheck();
        Assert.All(Object.FindObjectsOfType<AudioSource>(), s => Assert.False(s.mute));
        Assert.Null(GameObject.FindGameObjectWithTag("MuteButton").GetComponent<Button>().image.overrideSprite);
    }

    [Fact]
    public void InstructionsShowFadeOutFromFiveSecondsAndLevelOneBeginsAtSeven()
    {
        Load("LevelOne");
        CanvasGroup instructions = GameObject.FindGameObjectWithTag("Instructions").GetComponent<CanvasGroup>();
        Assert.StartsWith("Hold Down the Mouse button", Text("Instructions"));
        // Expected timing: alpha is still 1 at 4.9 s and 0 by 6.4 s, and by 7.0 s the text reads
        // Level 1 with ten balloons left.
        Player.Run(4.9f, false);
        Assert.Equal(1, instructions.alpha);
        Player.Run(1.5f, false);
        Assert.Equal(0, instructions.alpha);
        Assert.Equal("x00", Text("BalloonsLeft"));
        Player.Run(0.6f, false);
        Assert.Equal("Level 1", Text("Instructions"));
        Assert.Equal(1, instructions.alpha);
        Assert.Equal("x10", Text("BalloonsLeft"));
        Player.Run(4, false);
        Assert.Equal(new[] { BalloonType.blue, BalloonType.blue }, Balloons.Select(b => b.CurrentBalloonType));
    }

    [Fact]
    public void HoldingSwingsBackAndReleasingLaunchesTheBallAndPutsTheNextOnTheTee()
    {
        Load("LevelOne");
        HitBall ball = Balls.Single();
        Vector3 tee = ball.transform.position;
        Player.Frame(true);
        Assert.Equal("back swing", Penguin);
        // The first held frame plus 60 more is 61 held frames, after which power is expected to be
        // 62.
        Player.Run(1, true);
        Assert.Equal(62, Power);
        Player.Frame(false);
        Assert.Equal("forward swing", Penguin);
        Assert.Equal(0, Power);
        Assert.Contains("Sound: Golf swing sound", console.ToString());
        Player.Run(0.5f, false);
        Assert.True(ball.transform.position.x - tee.x > 2 && ball.transform.position.y - tee.y > 1);
        // The next ball must sit exactly where the first one started.
        Assert.Equal(tee, Balls.Single(b => b != ball).transform.position);
        Player.Run(9.5f, false);
        Assert.DoesNotContain(ball, Balls);
    }

    [Fact]
    public void PowerTurnsDownAtAHundredAndUpAtZero()
    {
        Load("LevelOne");
        // IndexOf finds the first frame at each end, and the slices check that power turns around
        // at 100 and at 0 instead of stopping there.
        float[] powers = Enumerable.Range(0, 250).Select(i => { Player.Frame(true); return Power; }).ToArray();
        int top = Array.IndexOf(powers, 100f), bottom = Array.IndexOf(powers, 0f);
        Assert.Equal(new[] { 99f, 100f, 99f }, powers[(top - 1)..(top + 2)]);
        Assert.Equal(new[] { 1f, 0f, 1f }, powers[(bottom - 1)..(bottom + 2)]);
    }

    [Fact]
    public void AReleaseUnderPowerTenPutsOneFreshBallInPlace()
    {
        Load("LevelOne");
        HitBall ball = Balls.Single();
        // A press and release one frame apart give a release far below power ten.
        Player.Frame(true);
        Player.Frame(false);
        Player.Run(1, false);
        Assert.NotEqual(ball, Balls.Single());
        Assert.Equal(-14, Balls.Single().transform.position.x);
    }

    [Fact]
    public void ABallThatTouchesABalloonPopsItAndScores()
    {
        Load("LevelOne");
        Player.Run(7, false);
        BasicBalloon balloon = Balloons.Single();
        HitBall ball = Balls.Single();
        Hit(ball, balloon);
        Assert.Equal("blue pop", balloon.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("Sound: Balloon pop sound", console.ToString());
        // A blue balloon is expected to give 100 points at multiplier 1 and to take one from the
        // ten left.
        Assert.Equal("0000100", Text("Score"));
        Assert.Equal("x09", Text("BalloonsLeft"));
        Assert.Equal("x01", Text("Multiplier"));
        Player.Run(0.5f, false);
        Assert.DoesNotContain(balloon, Balloons);
    }

    [Fact]
    public void ABallsSecondBalloonScoresTwiceItsPointsAndTheBallHasGrownTwice()
    {
        Load("LevelOne");
        // Eleven seconds give two balloons on screen. Points of 100 and then twice 100 make 300.
        Player.Run(11, false);
        HitBall ball = Balls.Single();
        Hit(ball, Balloons[0]);
        Hit(ball, Balloons[1]);
        Assert.Equal("0000300", Text("Score"));
        Assert.Equal("x02", Text("Multiplier"));
        Assert.Equal(2, ball.transform.localScale.x);
    }

    [Fact]
    public void LevelsFollowOneAnotherToTheWin()
    {
        PlayTo(2);
        // Each level is expected to set its own count and its own balloon type for the newest
        // balloon; after level 4 comes the win text with endless balloons.
        Assert.Equal(("Level 2", "x15", BalloonType.red), (Text("Instructions"), Text("BalloonsLeft"), Balloons.Last().CurrentBalloonType));
        PlayTo(3);
        Assert.Equal(("Level 3", "x20", BalloonType.yellow), (Text("Instructions"), Text("BalloonsLeft"), Balloons.Last().CurrentBalloonType));
        PlayTo(4);
        Assert.Equal(("Level 4", "x30"), (Text("Instructions"), Text("BalloonsLeft")));
        PlayTo(5);
        Assert.Equal(("You Win! Have fun!", "x ∞"), (Text("Instructions"), Text("BalloonsLeft")));
        int balloons = Balloons.Length;
        Player.Run(8, false);
        Assert.Equal(balloons + 2, Balloons.Length);
    }

    [Fact]
    public void YellowBalloonsBobAroundTheirSpawnHeightWhileTheyDriftLeft()
    {
        PlayTo(3);
        BasicBalloon balloon = Balloons.Last();
        Vector3 spawn = balloon.transform.position;
        Vector3[] path = Enumerable.Range(0, 180).Select(i => { Player.Frame(false); return balloon.transform.position; }).ToArray();
        Assert.All(path, p => Assert.InRange(p.y, spawn.y - 2, spawn.y + 2));
        Assert.True(path.Max(p => p.y) - path.Min(p => p.y) > 0.5f);
        Assert.True(path.Zip(path.Skip(1)).All(step => step.Second.x < step.First.x));
    }

    [Fact]
    public void EveryTwoThousandPointsGiveALife()
    {
        Load("LevelOne");
        // Lives start at x03, and one is added at each 2000 points: 1999 gives none, 2000 gives
        // one, 3999 gives none and 4000 gives a second.
        Score.addScore(1999);
        Assert.Equal("x03", Text("Lives"));
        Score.addScore(1);
        Assert.Equal("x04", Text("Lives"));
        Score.addScore(1999);
        Assert.Equal("x04", Text("Lives"));
        Score.addScore(1);
        Assert.Equal("x05", Text("Lives"));
    }

    [Fact]
    public void ABalloonAtTheLifeLossLineCostsALifeAndRestartsTheLevel()
    {
        Load("LevelOne");
        // Up to 3600 frames (60 s) are run until the popped penguin shows, which happens when a
        // balloon reaches the life-loss line.
        for (int frame = 0; frame < 3600 && !PenguinPopShows; frame++) Player.Frame(false);
        Assert.All(Balloons, b => Assert.Null(b.GetComponent<CircleCollider2D>()));
        Assert.Equal(("0000000", "x03", "x10"), (Text("Score"), Text("Lives"), Text("BalloonsLeft")));
        // Half a second later the penguin is hidden, a life is gone and the level restarts with
        // one new balloon.
        Player.Run(0.5f, false);
        Assert.False(PenguinPopShows);
        Assert.Equal(("x02", "x10", "Level 1"), (Text("Lives"), Text("BalloonsLeft"), Text("Instructions")));
        Assert.Single(Balloons);
    }

    [Fact]
    public void ALostLifeRestartsTheLevelWithoutMovingOnAndTheFourthLoadsTheMenu()
    {
        PlayTo(2);
        // Three lost lives bring x03 down to x00 while the player stays on level 2; the fourth
        // loss sends the game back to the menu.
        for (int lost = 1; lost <= 3; lost++)
        {
            Score.LoseLife();
            Player.Run(0.5f, false);
        }
        Assert.Equal(("Level 2", "x15", "x00"), (Text("Instructions"), Text("BalloonsLeft"), Text("Lives")));
        Score.LoseLife();
        Player.Frame(false);
        Assert.Equal("Main Menu", Player.Scene);
    }
}
