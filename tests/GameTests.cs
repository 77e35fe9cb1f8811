/*
 * Drives Program one input line at a time and checks the one-line screen text that comes back.
 * Each test builds a fresh Program, which loads the menu again and resets the time scale. Level(n)
 * reaches later levels only by solving the earlier ones in the editor, so those tests also depend
 * on completion and Restart working. Expected positions are grid steps scaled by 1.815 across and
 * 1.53 up, shown to two decimals.
 */
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Plays the given input lines; returns what the screen shows after the last.
    static string Play(Program game, params string[] lines)
    {
        // Stays null if no lines are given.
        string screen = null;
        foreach (string line in lines)
            screen = game.Do(line);
        return screen;
    }

    static Program Level(int number)
    {
        Program game = new Program();
        Play(game, "StartGame");
        if (number > 1)
            Play(game, "move 20", "onRun", "Restart");
        if (number > 2)
            Play(game, "move 15", "turn L", "move 6", "onRun", "Restart");
        return game;
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        Program game = new Program();
        Assert.Equal("Instructions", game.Do("loadInstructions"));
        Assert.Equal("Menu", game.Do("loadMenu"));
        Assert.StartsWith("Level01 |", game.Do("StartGame"));
        Assert.False(game.quit);
        // A new Program becomes current, so the quitting event sets quit on it.
        game = new Program();
        game.Do("Quit");
        Assert.True(game.quit);
    }

    [Fact]
    public void WriteCodeTogglesTheEditor()
    {
        Program game = Level(1);
        Assert.EndsWith("shown: run editor write | restart says RESTART | Hide Editor", game.Do("onClickWriteCode"));
        Assert.EndsWith("shown: write | restart says RESTART | Write Code", game.Do("onClickWriteCode"));
    }

    [Fact]
    public void RunMovesAndEndsInGameOver()
    {
        // 3 steps right give 3 × 1.815 = 5.445, shown as 5.45; after turn L, 2 steps up give 3.06.
        // That is not the End, so the game ends and the time scale is 0.
        string screen = Play(Level(1), "move 3", "turn L", "move 2", "onRun");
        Assert.Equal("Level01 | player 5.45 3.06 | GAME OVER | shown: editor hint restart | restart says RESTART | Write Code", screen);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EndCompletesTheLevelAndTheWallStopsTheRun()
    {
        string screen = Play(Level(1), "move 20", "onRun");
        // 20 × 1.815 = 36.30, the position of Level01's End.
        Assert.Contains("player 36.30 0.00 | LEVEL COMPLETED !! |", screen);
        Assert.Contains("restart says NEXT LEVEL", screen);
        // Two left turns face left; the first step reaches the Wall at -1.815, and the position
        // stays there.
        Assert.Contains("player -1.82 0.00 | GAME OVER |", Play(Level(1), "turn L", "turn L", "move 3", "turn L", "move 4", "onRun"));
    }

    [Fact]
    public void RestartReloadsAfterGameOverAndAdvancesAfterCompletion()
    {
        Program game = Level(1);
        Play(game, "move 2", "onRun");
        // After a game over, Restart reloads the same level with the player at the origin and an
        // empty editor.
        Assert.StartsWith("Level01 | player 0.00 0.00 | shown: write |", game.Do("Restart"));
        Assert.Equal("", game.level.EditorText.text);
        game = Level(3);
        // x = 4 + 12 + 6 = 22 steps and y = -5 + 5 = 0, which is Level03's End.
        Assert.Contains("restart says CREDITS", Play(game, "move 4", "turn R", "move 5", "turn L", "move 12", "turn L", "move 5", "turn R", "move 6", "onRun"));
        Assert.Equal("Credits", game.Do("Restart"));
    }

    [Fact]
    public void HintShowsTheLevelsAnswer()
    {
        Program game = Level(2);
        Play(game, "onClickWriteCode", "showHint");
        // The hint label holds the Level02 route; Screen joins its lines with commas.
        Assert.Equal("move 15\nturn L\nmove 6", game.level.Ans.text);
        Assert.Contains("hint: move 15, turn L, move 6 | shown: run write |", game.Screen());
    }

    [Fact]
    public void RightArrowMovesOneUnit()
    {
        // A key moves one world unit, not one grid step.
        Assert.Contains("player 1.00 0.00", Level(1).Do("RightArrow"));
    }

    [Fact]
    public void BadLinesDropThemselvesOnly()
    {
        // Only move 2, turn L and move 3 count: 2 × 1.815 = 3.63 and 3 × 1.53 = 4.59.
        string screen = Play(Level(1), "move abc", "move 2", "turn X", "jump 3", "turn L", "move 3", "move ", "onRun");
        Assert.Contains("player 3.63 4.59 | GAME OVER", screen);
    }

    [Fact]
    public void EmptyRunDoesNothingAndTurnRightFacesDown()
    {
        // With no lines there is no game over and the time scale stays 1.
        Assert.StartsWith("Level01 | player 0.00 0.00 | shown: write", Level(1).Do("onRun"));
        Assert.Equal(1f, Time.timeScale);
        // From the start, turn R faces down, so one step gives y = -1.53.
        Assert.Contains("player 0.00 -1.53", Play(Level(1), "turn R", "move 1", "onRun"));
    }
}
