/*
 * Plays the game through Host.Command strings such as "tap", "land x", "wait s" and "click Name".
 * Each command returns a screen summary, which the tests match by its start, end or contents,
 * while everything printed to the console gathers in output. The static constructor records the
 * scripts' statics once, and Launch puts them back before each launch, so every test starts as a
 * fresh process would. Parallel runs are off because these statics and Console.Out are shared. The
 * helpers build on one another: Launch, then ToMenu, then ToGame, with Build and GameOverWith250
 * for play. The quit test instead runs the built program as its own dotnet process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Common;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job played as the player would, through the example's scenes and the scripts as the game joins them.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Tests search its whole text, or only the part after a length they saved, for sounds, ads,
    /// leaderboard and Facebook lines.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// GetTempFileName creates the empty file. Every Launch passes its path on, so prefs saved in
    /// one launch are read by the next launch of the same test unless the file is deleted.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public GameTests()
    {
        Console.SetOut(output);
        // Starts signed out, which gives the guest player. A test that wants a player sets an id
        // and a name split by a colon, and the id becomes that player's prefs key for the best
        // score.
        Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", null);
        // Reset for each test because the banner test changes the screen size.
        UnityEngine.Screen.width = 1080;
        UnityEngine.Screen.height = 1920;
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    /// <summary>Every static of the scripts and the stand-in plugins as a new process has it.</summary>
    static readonly Dictionary<FieldInfo, object> atStart = new Dictionary<FieldInfo, object>();

    /// <summary>
    /// Runs once, before any test. Each non-constant, non-readonly static declared by a type in the
    /// scripts' assembly is recorded. Constants cannot be set back, and readonly statics cannot be
    /// reassigned by the game.
    /// </summary>
    static GameTests()
    {
        foreach (Type t in typeof(GameControllerScript).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsInitOnly && !f.IsLiteral)
                    atStart[f] = f.GetValue(null);
    }

    /// <summary>A fresh launch of the program, with a Play Games stand-in that has no scores yet.</summary>
    void Launch()
    {
        // Restores every recorded static, so scores, lives, flags and switches such as noFill left
        // by an earlier test or launch start over.
        foreach (KeyValuePair<FieldInfo, object> f in atStart)
            f.Key.SetValue(null, f.Value);
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        Host.Launch(prefs);
    }

    /// <summary>
    /// Only the screen after the last command is returned; the earlier screens are dropped.
    /// </summary>
    string Do(params string[] commands)
    {
        string screen = null;
        foreach (string command in commands)
            screen = Host.Command(command);
        return screen;
    }

    /// <summary>
    /// The first wait passes the splash and shows the start ad, close dismisses that ad, and the
    /// second wait lets the menu come in.
    /// </summary>
    string ToMenu()
    {
        Launch();
        return Do("wait 1.5", "close", "wait 1.5");
    }

    GameControllerScript ToGame()
    {
        ToMenu();
        Do("click Play", "wait 0.1");
        // The first controller found is taken, on the assumption that the game scene runs just
        // one.
        return UnityEngine.Object.FindObjectsOfType<GameControllerScript>()[0];
    }

    /// <summary>Drops the hanging block onto the tower at x and waits until it settled and the rope is back.</summary>
    void Build(float x)
    {
        // Invariant culture keeps a '.' in the number whatever the machine's culture, so 0.2f is
        // sent as "land 0.2".
        Do("tap", "land " + x.ToString(System.Globalization.CultureInfo.InvariantCulture), "wait 8");
    }

    /// <summary>Scores 250 with the base block, then loses the three lives.</summary>
    string GameOverWith250()
    {
        // A centred base block scores 250. Each tap and fall after it costs one of the three
        // lives, and the last wait lets the end menu come in.
        Build(0);
        for (int i = 0; i < 3; i++)
            Do("tap", "fall", "wait 8");
        return Do("wait 1.5");
    }

    [Fact]
    public void SplashLoadsTheMenuAfterOnePointFourSeconds()
    {
        Launch();
        // The switch comes after 1.38 s and by 1.46 s.
        Assert.StartsWith("scene 0", Do("wait 1.38"));
        Assert.StartsWith("scene 1", Do("wait 0.08"));
    }

    [Fact]
    public void StartAdStopsTimeUntilClosedAndShowsAgainAfterTheBackground()
    {
        Launch();
        Assert.EndsWith("ad: Chartboost", Do("wait 1.5"));
        // Time stays stopped while the ad is up, and Play does nothing until the ad is closed.
        Assert.Equal(0, Time.timeScale);
        Assert.StartsWith("scene 1", Do("click Play", "wait 0.1"));
        Do("close");
        Assert.Equal(1, Time.timeScale);
        // Leaving the app and coming back shows the start ad again.
        Assert.EndsWith("ad: Chartboost", Do("leave", "return", "wait 0.1"));
        Do("close");
        Assert.StartsWith("scene 2", Do("click Play", "wait 0.1"));

        Launch();
        // Set after Launch, because Launch would put back its recorded value.
        Chartboost.noFill = true;
        Assert.DoesNotContain("ad:", Do("wait 1.5"));
        Assert.StartsWith("scene 2", Do("click Play", "wait 0.1"));
    }

    [Fact]
    public void OptionsSwapTheMenusAndKeepOrPutBackTheVolume()
    {
        ToMenu();
        Assert.Contains("menus: Options |", Do("click Options", "wait 1.5"));
        // The slider sets the volume at once. Accept stores it under volumeKey, and Cancel goes
        // back to the stored 0.3.
        Do("slide 0.3");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Contains("menus: MainMenu |", Do("click Accept", "wait 1.5"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat(MainMenuScript.volumeKey));
        Do("click Options", "wait 1.5", "slide 0.8");
        Assert.Equal(0.8f, AudioListener.volume);
        Do("click Cancel", "wait 1.5");
        Assert.Equal(0.3f, AudioListener.volume);
    }

    [Fact]
    public void HighScoreResetAsksThenClearsOrKeepsTheBestScore()
    {
        Launch();
        // Set after Launch, because Launch reads the prefs file afresh.
        PlayerPrefs.SetInt("Guest", 500);
        Assert.Contains("Best score: 500", Do("wait 1.5", "close", "wait 0.1"));
        string asked = Do("click Options", "wait 1.5", "click Reset high score", "wait 1.5");
        Assert.Contains("Question: Are you sure you want to reset your highscores? | menus: Choice |", asked);
        // The reset question is shown without the Facebook Accept button.
        Assert.False(Scenes.buttons.Find(b => b.gameObject.name == "Facebook Accept").gameObject.activeSelf);
        Assert.Contains("Best score: 500 | menus: MainMenu |", Do("click Cancel", "wait 1.5"));
        Do("click Options", "wait 1.5", "click Reset high score", "wait 1.5");
        Assert.Contains("Best score: 0 | menus: MainMenu |", Do("click Accept", "wait 1.5"));
        Assert.Equal(0, PlayerPrefs.GetInt("Guest"));
    }

    [Fact]
    public void CreditsOpenAndGoBack()
    {
        ToMenu();
        Assert.Contains("menus: Credits |", Do("click Credits", "wait 1.5"));
        Assert.Contains("menus: MainMenu |", Do("click Back", "wait 1.5"));
    }

    [Fact]
    public void SignedInPlayerOrGuestIsShownWithTheirBestScore()
    {
        Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", "p1:Ann");
        Launch();
        PlayerPrefs.SetInt("p1", 700);
        PlayerPrefs.SetInt("Guest", 40);
        Assert.Contains("Player: Ann | Best score: 700", Do("wait 1.5", "close", "wait 0.1"));
        Do("click Leaderboard");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_01_ID: no scores", output.ToString());

        Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", null);
        // Launch clears the prefs and reads them back from the file, so unsaved values would be
        // lost. Saving keeps the guest's 40 for the next launch.
        PlayerPrefs.Save();
        Launch();
        Assert.Contains("Player: Guest (Offline) | Best score: 40", Do("wait 1.5", "close", "wait 0.1"));
        Assert.False(Scenes.buttons.Find(b => b.gameObject.name == "Leaderboard").interactable);
        // Only what is printed after the click is checked, so the first launch's leaderboard line
        // does not count.
        int printed = output.ToString().Length;
        Do("click Leaderboard");
        Assert.DoesNotContain("Leaderboard", output.ToString().Substring(printed));
    }

    [Fact]
    public void BestScoreReachesTheLeaderboardOnlyWhileSignedInAndNoAchievementIsReported()
    {
        ToGame();
        GameOverWith250();
        // Signing in after this game over means the guest's 250 never reaches the leaderboard,
        // which is still empty when checked.
        Environment.SetEnvironmentVariable("PLAYGAMES_PLAYER", "p1:Ann");
        Do("click Don't share", "close", "wait 2.5", "click Main menu", "wait 0.1", "click Leaderboard");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_01_ID: no scores", output.ToString());

        Do("click Play", "wait 0.1");
        GameOverWith250();
        // The second game's 250 is the new best for the signed-in id, and that score does reach
        // the leaderboard.
        Assert.Equal(250, PlayerPrefs.GetInt("p1"));
        Do("click Don't share", "wait 2.5", "click Main menu", "wait 0.1", "click Leaderboard", "click Achievements");
        Assert.Contains("Leaderboard YOUR_LEADERBOARD_01_ID: Ann 250", output.ToString());
        Assert.Contains("Achievements: none", output.ToString());
    }

    [Fact]
    public void MessageBoxShowsTheTextUntilOk()
    {
        ToMenu();
        UnityEngine.Object.FindObjectsOfType<SocialManagerScript>()[0].ShowMsg("Signed in");
        Assert.Contains("Message: Signed in | menus: Message |", Do("wait 1.5"));
        Assert.Contains("menus: MainMenu |", Do("click OK", "wait 1.5"));
    }

    [Fact]
    public void DroppedBlocksAreScoredByHowWellTheySitOnceStill()
    {
        GameControllerScript game = ToGame();
        BlockScript first = game.currentBlock.GetComponent<BlockScript>();
        Do("tap");
        // The tap drops the block at once: state 1 is dropped and 0 is hanging.
        Assert.Equal(1, first.state);
        Do("land 0", "wait 0.28");
        // No score is given while the block is still moving; it comes when the block rests.
        Assert.Equal(0, ScoreKeeperScript.score);
        // The shown score counts up toward the 250 already kept, 50 more for each 0.02 s.
        Assert.Contains("Score: 50 | Blocks: 1", Do("wait 0.02"));
        Assert.Equal(250, ScoreKeeperScript.score);
        Assert.Contains("Score: 100 | Blocks: 1", Do("wait 0.02"));

        Do("wait 8");
        Build(0.2f);
        // A block 0.2 off centre adds 75 (250 to 325).
        Assert.Contains("Score: 325 | Blocks: 2", Do("wait 1"));
        Build(BlockScript.prevBlock.position.x + 0.5f);
        // A block half a unit off the one below adds nothing, but it still counts as a block.
        Assert.Contains("Score: 325 | Blocks: 3", Do("wait 1"));
    }

    [Fact]
    public void RopeReloadsOnlyAfterTheDroppedBlockSettlesAndIgnoresOtherTaps()
    {
        GameControllerScript game = ToGame();
        GameObject dropped = game.currentBlock;
        Do("tap", "wait 4");
        BlockScript hanging = game.currentBlock.GetComponent<BlockScript>();
        Assert.NotSame(dropped, game.currentBlock);
        // The new block hangs from the rope through its hinge.
        Assert.Same(game.rope.rigidbody2D, hanging.GetComponent<HingeJoint2D>().connectedBody);
        Do("wait 4", "tap");
        // A tap while the dropped block is still falling is ignored, and the rope dropper stays at
        // y 8 (checked to one decimal).
        Assert.Equal(8f, game.ropeDropper.transform.localPosition.y, 1);
        Assert.Equal(0, hanging.state);

        Do("land 0", "wait 4");
        // Once the block has landed, the rope dropper is back down at 4.5.
        Assert.Equal(4.5f, game.ropeDropper.transform.localPosition.y, 1);
        Do("tap 1000 1900");
        Do("click Pause", "wait 2.5", "tap");
        // A tap while paused drops nothing; after Resume a tap drops the block.
        Assert.Equal(0, hanging.state);
        Do("click Resume", "wait 2.5", "tap");
        Assert.Equal(1, hanging.state);
    }

    [Fact]
    public void LostBlockCostsALifeAndLosingTheBaseEndsTheGame()
    {
        GameControllerScript game = ToGame();
        Build(0);
        Do("tap");
        BlockScript lost = game.currentBlock.GetComponent<BlockScript>();
        Do("fall");
        // A life is lost as soon as the block falls and is shown 0.04 s later. The lost block is
        // destroyed, so FindObjectsOfType no longer finds it.
        Assert.Equal(2, GameControllerScript.lives);
        Assert.Contains("lives 2", Do("wait 0.04"));
        Assert.DoesNotContain(lost, UnityEngine.Object.FindObjectsOfType<BlockScript>());

        ToGame();
        // In a new game, losing the very first block, the base, ends the game.
        Do("tap", "fall", "wait 0.04");
        Assert.True(GameControllerScript.gameOver);
    }

    [Fact]
    public void PauseBringsTheMenuDownAndResumeGivesBackTheVelocities()
    {
        GameControllerScript game = ToGame();
        // The rope moves at 1 and the hanging block at 2 along x. Pause stops them and Resume
        // gives the same speeds back.
        Assert.Equal(1f, game.rope.rigidbody2D.velocity.x);
        Assert.Equal(2f, game.currentBlock.rigidbody2D.velocity.x);
        Assert.Contains("menus: PauseMenu | lives 3 | paused", Do("click Pause", "wait 2.5"));
        Assert.Equal(0f, game.rope.rigidbody2D.velocity.x);
        Assert.Contains("menus: none | lives 3 | volume", Do("click Resume", "wait 2.5"));
        Assert.Equal(1f, game.rope.rigidbody2D.velocity.x);
        Assert.Equal(2f, game.currentBlock.rigidbody2D.velocity.x);
        // Escape pauses just as the Pause button does.
        Assert.Contains("menus: PauseMenu | lives 3 | paused", Do("key escape", "wait 2.5"));
        Do("click Resume", "wait 2.5");

        // Before the next block hangs, the settled base stays kinematic, and a settled or lost block is left alone.
        Do("tap", "land 0", "wait 0.5", "click Pause", "wait 2.5", "click Resume", "wait 2.5");
        Assert.True(GameControllerScript.fBlock.rigidbody2D.isKinematic);
        foreach (string drop in new[] { "land 0", "fall" })
        {
            Do("wait 8", "tap", drop, "wait 0.5");
            Assert.Contains("menus: PauseMenu |", Do("click Pause", "wait 2.5"));
            Assert.Contains("menus: none |", Do("click Resume", "wait 2.5"));
        }
    }

    [Fact]
    public void CameraAndSkyMoveUpOnceTheTowerReachesTheTrigger()
    {
        GameControllerScript game = ToGame();
        GameObject sky = GameObject.FindObjectsOfType<SkyDraggerScript>()[0].sampleCollider;
        for (int i = 0; i < 4; i++)
            Build(0);
        // Four blocks leave the camera where it was; the fifth moves it up, and the sky's parent
        // moves half as far.
        Assert.Equal(0f, game.MainCam.transform.position.y);
        Build(0);
        float cam = game.MainCam.transform.position.y;
        Assert.True(cam > 0.3f);
        Assert.Equal(cam / 2, sky.transform.parent.position.y, 3);
        Assert.Equal(-4.322f + 6.78f, sky.transform.localPosition.y, 3);
    }

    [Fact]
    public void SettledTowerSwaysFurtherTheWorseItWasBuilt()
    {
        Assert.True(Sway(0.1f) > 0);
        Assert.True(Sway(0.3f) > Sway(0.1f));
    }

    /// <summary>
    /// Builds a base and one block at the given offset, then runs 1000 frames straight through
    /// Engine.Frame. It keeps the largest tilt of fBlock, taking an angle in 0 to 360 as its
    /// distance from 0, so 350 counts as 10.
    /// </summary>
    float Sway(float offset)
    {
        GameControllerScript game = ToGame();
        Build(0);
        Build(offset);
        float widest = 0;
        for (int i = 0; i < 1000; i++)
        {
            Engine.Frame();
            float z = GameControllerScript.fBlock.transform.localEulerAngles.z;
            widest = Math.Max(widest, Math.Min(z, 360 - z));
        }
        return widest;
    }

    [Fact]
    public void GameOverSavesANewBestScoreAndOtherwiseShowsTheAdAtOnce()
    {
        ToGame();
        string screen = GameOverWith250();
        Assert.Contains("menus: HighScoreMenu | lives 0 | paused", screen);
        Assert.DoesNotContain("ad:", screen);
        // The new best is kept under the guest key because no player is signed in.
        Assert.Equal(250, PlayerPrefs.GetInt("Guest"));

        // Saved so the next launch knows 250. An equal score is no new best, so the ad comes at
        // once.
        PlayerPrefs.Save();
        ToGame();
        screen = GameOverWith250();
        Assert.DoesNotContain("HighScoreMenu", screen);
        Assert.EndsWith("ad: interstitial", screen);
    }

    [Fact]
    public void ShareLogsInPostsTheScoreThenShowsTheAd()
    {
        ToGame();
        GameOverWith250();
        string screen = Do("click Share", "wait 0.1");
        Assert.Contains("Facebook: logged in", output.ToString());
        Assert.Contains("Facebook post: http://game.example/highscore | HighScore!! | I beat my personal best score! | I just scored 250 on this game! Do you think you can beat me?", output.ToString());
        Assert.EndsWith("ad: interstitial", screen);
        Assert.Contains("menus: PauseMenu |", Do("close", "wait 2.5"));

        // With no prefs file the next launch starts with no best score, so 250 is a new best again
        // and Share is offered.
        File.Delete(prefs);
        ToGame();
        // Set after ToGame, because Launch puts the recorded value back.
        FB.loginCancelled = true;
        GameOverWith250();
        Assert.EndsWith("ad: interstitial", Do("click Share", "wait 0.1"));
        Assert.Contains("Facebook: login cancelled", output.ToString());

        File.Delete(prefs);
        ToGame();
        GameOverWith250();
        Assert.EndsWith("ad: interstitial", Do("click Don't share", "wait 0.1"));
    }

    [Fact]
    public void InterstitialIsDueEveryThirdGameOverAndStaysDueWhenNotLoaded()
    {
        var shown = new List<bool>();
        ToGame();
        for (int round = 1; round <= 5; round++)
        {
            shown.Add(Do("tap", "fall", "wait 0.1").EndsWith("ad: interstitial"));
            Assert.Contains("menus: PauseMenu |", Do("close", "wait 2.5"));
            // Tracing the rounds: round 1 shows the ad. Round 4 is due, but the ad set to fail
            // after round 3 does not load, so nothing shows. It is still due in round 5 and shows
            // there.
            StandInAdClient.noFill = round == 3;
            Do("click Restart", "wait 0.1");
        }
        Assert.Equal(new[] { true, false, false, false, true }, shown);
    }

    [Fact]
    public void BannerShowsAtTheBottomSizedToTheScreenAndGoesWithTheMainMenu()
    {
        ToGame();
        // On 1080x1920 the banner is a plain Banner; at 1536x2048 it becomes a SmartBanner.
        Assert.Contains("Banner Banner at the Bottom", output.ToString());
        string screen = Do("click Pause", "wait 2.5", "click Main menu", "wait 0.1");
        Assert.StartsWith("scene 1", screen);
        // Main menu takes the banner away.
        Assert.DoesNotContain("banner", screen);
        UnityEngine.Screen.width = 1536;
        UnityEngine.Screen.height = 2048;
        Do("click Play", "wait 0.1");
        Assert.Contains("Banner SmartBanner at the Bottom", output.ToString());
    }

    [Fact]
    public void ReturningToTheGameShowsALoadedInterstitialAndClosingItLoadsAnother()
    {
        ToGame();
        Assert.EndsWith("ad: interstitial", Do("leave", "return"));
        // Closing the ad shows nothing new, yet the next return shows one again, so closing loaded
        // another.
        Assert.DoesNotContain("ad:", Do("close"));
        Assert.EndsWith("ad: interstitial", Do("leave", "return"));

        Assert.EndsWith("ad: interstitial", Do("close", "tap", "fall", "wait 0.1"));
        Assert.EndsWith("ad: interstitial", Do("close", "leave", "return"));
    }

    [Fact]
    public void RestartResetsTheGameAndMainMenuLoadsTheMenu()
    {
        ToGame();
        Build(0);
        Do("tap", "fall", "wait 0.1");
        Assert.Contains("Score: 250 | Blocks: 1 | menus: PauseMenu | lives 2 | paused", Do("click Pause", "wait 2.5"));
        // Restart resets score, blocks and lives and takes the pause menu away.
        Assert.Contains("Score: 0 | Blocks: 0 | menus: none | lives 3", Do("click Restart", "wait 0.1"));
        Assert.StartsWith("scene 1", Do("click Pause", "wait 2.5", "click Main menu", "wait 0.1"));
    }

    [Fact]
    public void QuitButtonAndEscapeEndTheProgram()
    {
        // Commands are separated by newlines because the program reads them line by line from
        // standard input.
        string toOptions = "wait 1.5\nclose\nclick Options\nwait 1.5\nslide 0.3\nclick Accept\nwait 1.5\n";
        foreach (string run in new[] { toOptions + "click Quit", toOptions + "key escape", toOptions + "click Play\nwait 0.1\nclick Pause\nwait 2.5\nclick Quit" })
        {
            File.Delete(prefs);
            // Quitting ends the process, so each run is a separate process with its own prefs
            // file, named through PLAYERPREFS_FILE.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.Environment["PLAYERPREFS_FILE"] = prefs;
            using (Process example = Process.Start(start))
            {
                // A closing "wait 1" is added and the input is closed, so the program reaches the
                // end of its input if it keeps running.
                example.StandardInput.Write(run + "\nwait 1\n");
                example.StandardInput.Close();
                string[] screens = example.StandardOutput.ReadToEnd().Split("scene ");
                example.WaitForExit();
                // Splitting on "scene " gives one more piece than there are screens. The count
                // therefore allows one screen per command in run and none for the added "wait 1",
                // which must go unanswered because the program has already quit.
                Assert.Equal(run.Split('\n').Length + 1, screens.Length);
                // The program must quit with a nonzero exit code.
                Assert.NotEqual(0, example.ExitCode);
                // Quitting saves the prefs, and the "R" format writes 0.3f as "0.3".
                Assert.Contains("volumeKey\t0.3", File.ReadAllText(prefs));
            }
        }
    }
}
