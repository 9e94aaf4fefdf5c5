using System.Linq;
using MadLevelManager;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameManagerTests
{
    // Past the start freeze, with the play button clicked.
    static GameManager Playing(string level)
    {
        GameManager game = LevelScene.Load(level);
        // At 0.02 seconds a frame this is about 105 frames, which passes the two-second start
        // freeze. Time.timeScale is 0 afterwards, so paly is expected to bring it back to 1.
        LevelScene.Wait(2.1f);
        game.paly();
        return game;
    }

    // Play runs on for just under this many scaled seconds, then freezes.
    static void FreezesAfter(float seconds)
    {
        // Scaled time runs at real speed while Time.timeScale is 1. For seconds = 2 it must still
        // be 1 after 1.9 seconds and 0 after 2.1; the 0.1 margin also covers the frame that Load
        // runs.
        LevelScene.Wait(seconds - 0.1f);
        Assert.Equal(1, Time.timeScale);
        LevelScene.Wait(0.2f);
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// Columns: level, the only active level index, the only flag shown, the bike's y turn, target
    /// text, starting score. For L4: level 3, flag 6, turn 180, target " 3", score 50.
    /// </summary>
    [Theory]
    [InlineData("L1", 0, 0, 90f, " 1", 0)]
    [InlineData("L2", 1, 1, 180f, " 2", 50)]
    [InlineData("L3", 2, 3, 180f, " 3", 50)]
    [InlineData("L4", 3, 6, 180f, " 3", 50)]
    [InlineData("L5", 4, 9, 0f, " 3", 0)]
    [InlineData("L6", 5, 12, 180f, " 3", 0)]
    [InlineData("L7", 6, 15, 50f, " 3", 0)]
    [InlineData("L8", 7, 18, -110f, " 3", 0)]
    [InlineData("L9", 8, 21, 180f, " 4", 0)]
    [InlineData("L10", 9, 25, -110f, " 5", 0)]
    public void LevelStartShowsOnlyTheChosenLevelAndFreezesTwoSecondsLater(string level, int index, int firstFlag, float turn, string target, int score)
    {
        GameManager game = LevelScene.Load(level);
        Assert.Equal(new[] { index }, Enumerable.Range(0, 10).Where(i => game.level[i].activeSelf));
        Assert.Equal(new[] { firstFlag }, LevelScene.FlagsOn(game));
        // Load places location i at (100 * i + 100, 0, 50 * i), so for L4 the bike must stand at
        // (400, 0, 150).
        Assert.Equal(game.locations[index].transform.position, game.MotorBike.transform.position);
        Assert.Equal(turn, game.MotorBike.transform.eulerAngles.y);
        Assert.Equal((" 5", target, score), (game.lives.text, game.Targettext.text, game.score));
        Assert.True(game.playcanvas.activeSelf);
        FreezesAfter(2);
    }

    [Fact]
    public void PlayButtonShowsTheHudAndUnfreezes()
    {
        GameManager game = Playing("L3");
        Assert.False(game.playcanvas.activeSelf);
        Assert.True(game.tscanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Clicked before the start freeze comes, it stops that freeze.
        game = LevelScene.Load("L3");
        game.paly();
        LevelScene.Wait(2.1f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CountdownShowsTheSecondsLeftThenFailsOnce()
    {
        GameManager game = LevelScene.Load("L1");
        Assert.Equal(" 100", game.TimeText.text);
        game = Playing("L1");
        // Less than one 0.02-second frame is left, so the next step runs the countdown out.
        game.timeleft = 0.01f;
        Engine.Step(LevelScene.Frame);
        Assert.True(game.failedcanvas.activeSelf);
        Assert.False(game.tscanvas.activeSelf);
        FreezesAfter(1);

        // With the failed panel hidden and play resumed, it must stay hidden and unfrozen, so
        // failure does not happen a second time.
        game.failedcanvas.SetActive(false);
        game.Resume();
        LevelScene.Wait(1.1f);
        Assert.False(game.failedcanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NextFlagShowsOnlyAtItsStepWithLvlupAndUsesLvlupUp()
    {
        GameManager game = LevelScene.Load("L3");
        // The arrow's count alone does not reveal a flag: L3 starts at flag 3 and stays there
        // until lvlup is set.
        game.arrow.s = 1;
        Engine.Step(LevelScene.Frame);
        Assert.Equal(new[] { 3 }, LevelScene.FlagsOn(game));
        game.lvlup = true;
        Engine.Step(LevelScene.Frame);
        Assert.Equal(new[] { 3, 4 }, LevelScene.FlagsOn(game));
        // The level manager clears lvlup once it uses it, so a later count change shows nothing
        // until lvlup is set again.
        Assert.False(game.lvlup);
        game.arrow.s = 2;
        Engine.Step(LevelScene.Frame);
        Assert.Equal(new[] { 3, 4 }, LevelScene.FlagsOn(game));
        game.lvlup = true;
        Engine.Step(LevelScene.Frame);
        Assert.Equal(new[] { 3, 4, 5 }, LevelScene.FlagsOn(game));
    }

    /// <summary>
    /// Columns: level, first flag, steps to its last flag. L10 goes from flag 25 to flag 29, the
    /// last index of the 30 made by Load.
    /// </summary>
    [Theory]
    [InlineData("L2", 1, 1)]
    [InlineData("L4", 6, 2)]
    [InlineData("L5", 9, 2)]
    [InlineData("L6", 12, 2)]
    [InlineData("L7", 15, 2)]
    [InlineData("L8", 18, 2)]
    [InlineData("L9", 21, 3)]
    [InlineData("L10", 25, 4)]
    public void EachLevelShowsAllItsFlagsInOrder(string level, int firstFlag, int steps)
    {
        GameManager game = LevelScene.Load(level);
        for (int step = 1; step <= steps; step++)
        {
            game.arrow.s = step;
            game.lvlup = true;
            Engine.Step(LevelScene.Frame);
            Assert.Equal(Enumerable.Range(firstFlag, step + 1), LevelScene.FlagsOn(game));
        }
    }

    [Fact]
    public void PauseByEscapeFreezesAtOnceByButtonOneSecondLaterAndResumeUndoesIt()
    {
        GameManager game = Playing("L2");
        // Escape is held for one frame only; the freeze must already be in place after that frame.
        LevelScene.Press(KeyCode.Escape);
        Assert.True(game.pausecanvas.activeSelf);
        Assert.False(game.tscanvas.activeSelf);
        Assert.Equal(0, Time.timeScale);

        game.Resume();
        Assert.False(game.pausecanvas.activeSelf);
        Assert.True(game.tscanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);

        game.Paused();
        Assert.True(game.pausecanvas.activeSelf);
        Assert.False(game.tscanvas.activeSelf);
        FreezesAfter(1);

        // Resumed before the button's freeze comes, play stays unfrozen.
        game.Resume();
        game.Paused();
        game.Resume();
        LevelScene.Wait(1.1f);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsTheLevelAfreshAndMainMenuAsksForSceneZero()
    {
        GameManager game = Playing("L4");
        game.updatescore(7);
        LevelScene.Press(KeyCode.Escape);
        game.Resrat();
        // The request is the build index now loaded, 1, which the host treats as reloading this
        // scene.
        Assert.Equal(Application.loadedLevel, Application.requested);

        // MadLevel.arguments still holds "L4", so the reload sets the score back to L4's 50 and
        // drops the 7 added before.
        game = LevelScene.Load(MadLevel.arguments);
        Assert.Equal(50, game.score);
        Assert.Equal(1, Time.timeScale);
        Assert.True(game.playcanvas.activeSelf);
        Assert.False(game.pausecanvas.activeSelf);

        game.MainMenu();
        Assert.Equal(0, Application.requested);
    }

    [Fact]
    public void NextLevelRecordsTheCurrentLevelCompletedAndAsksForTheLevelSelect()
    {
        GameManager game = Playing("L5");
        // The profile is not cleared by Load, and no other test records "Level 5" as completed.
        Assert.False(MadLevelProfile.IsCompleted("Level 5"));
        game.nextLevel();
        Assert.True(MadLevelProfile.IsCompleted("Level 5"));
        Assert.True(game.completed);
        Assert.Equal("MadLevel", Application.requested);
    }

    [Fact]
    public void HudTextsShowWhatTheUpdatersChangedOnlyWhenSet()
    {
        GameManager game = LevelScene.Load("L2");
        game.updatescore(25);
        // The score already holds L2's 50 plus 25; the text shows 75 only after setscoreText.
        Assert.Equal(" 0", game.scoreText.text);
        game.setscoreText();
        Assert.Equal(" 75", game.scoreText.text);

        // The target text keeps its old " 2" until setTargettext shows the updated " 0".
        game.updateTarget();
        Assert.Equal(" 2", game.Targettext.text);
        game.setTargettext();
        Assert.Equal(" 0", game.Targettext.text);

        game.health = 3;
        game.setlivesText();
        Assert.Equal(" 3", game.lives.text);
    }
}
