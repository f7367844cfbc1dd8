/*
 * Drives whole runs through Play's scripted commands and checks the logged scene lines and the
 * saved state. The tests cover the path from title through opening to Main, the timed first-run
 * hints, and a second run that continues from a save kept in a shared folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A new game, its first hints, and a continued one.</summary>
public class StartTests
{
    [Fact]
    public void NewGameGoesFromTitleThroughOpeningToMain()
    {
        var play = new Play().Do("wait 1", "key Return");
        // Return pressed after one second leaves only the title logged, while Return after four
        // seconds in total moves on.
        Assert.Equal(new[] { "[scene title]" }, play.Lines);
        play.Do("wait 3", "key Return");
        Assert.Equal(new[] { "[scene title]", "[scene loading]", "[scene opening]" }, play.Lines);
        play.Do("key Space");
        // Space skips the rest of the opening.
        Assert.Equal("[scene Main]", play.Lines[3]);

        // Without Space, the opening ends by itself between 29.9 and 30.1 seconds after Return.
        var waited = new Play().Do("wait 4", "key Return", "wait 29.9");
        Assert.False(waited.Saw("[scene Main]"));
        Assert.True(waited.Do("wait 0.2").Saw("[scene Main]"));
    }

    [Fact]
    public void FirstRunShowsTheMoveHintAfterThreeSecondsAndTheMenuHintAfterTen()
    {
        // Hint times are bracketed: the move hint lands between 2.9 and 3.1 seconds, and the menu
        // hint between 9.9 and 10.1.
        var play = Play.NewGame().Do("wait 2.9");
        Assert.False(play.Saw("Move to press WASD Key"));
        play.Do("wait 0.2");
        Assert.True(play.Saw("Move to press WASD Key"));
        play.Do("wait 6.8");
        Assert.False(play.Saw("Press Space/Esc Key to Open Menu."));
        Assert.True(play.Do("wait 0.2").Saw("Press Space/Esc Key to Open Menu."));
    }

    [Fact]
    public void ContinueLoadsWhatTheLastRunSaved()
    {
        // Both runs use this folder, so the second run reads the save written by the first.
        var folder = Directory.CreateTempSubdirectory().FullName;
        // The slider at 40 shows up later as a listener volume of 0.4, and Water drops hit points
        // from 3 to 2.
        var first = Play.NewGame(folder).Do("key Escape", "slide SoundVolume 40", "key Escape", "walk Firstaid", "walk Water", "wait 4");
        Assert.Equal(2, Play.Save.HP);

        var next = new Play(folder).Do("wait 4", "key Return");
        // On a continued run, Return on the title goes through loading straight to Main, skipping
        // the opening.
        Assert.Equal(new[] { "[scene title]", "[scene loading]", "[scene Main]" }, next.Lines);
        Assert.Equal(new[] { "Firstaid" }, Play.Save.Items);
        Assert.Equal(2, Play.Save.HP);
        Assert.Equal(1, Play.Save.LoadCnt);
        Assert.Equal(Play.Find("RestartPos").transform.position.ToString(), Play.Player.position.ToString());
        Assert.Equal(0.4f, AudioListener.volume, 3);
        // First-run hints are not shown again on a continued run.
        Assert.False(next.Do("wait 11").Saw("Move to press WASD Key"));
    }
}
