/*
 * Each test starts a new game with Play, types commands and checks the text the game produces.
 * Play points the console at a fresh writer first, so the transcript holds every printed status
 * line together with each "plays" line from sounds. Most checks are regular expressions over that
 * transcript. Some tests then drive the engine directly with SceneManager.LoadScene and
 * Engine.Frame to reload a scene.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.Object;

// A test a job of ../shared/JOBS.md, typed on a fresh game; one class, as the engine's state is static.
public class JobTests
{
    static StringWriter output;

    static string Play(params string[] commands)
    {
        // The writer is swapped in before NewGame so that music which starts in Main's first frame
        // is also captured.
        System.Console.SetOut(output = new StringWriter());
        Game.NewGame();
        foreach (var c in commands) output.WriteLine(Game.Run(c));
        return output.ToString();
    }

    [Fact]
    public void MenuOpensWithStoredSettings()
    {
        Play();
        Assert.Equal("Main: winner screen hidden, sound button soundOnSprite, music button musicOnSprite, music playing", Game.Status());
        // The menu is expected to have stored Winner as "False" by the time Main has run one
        // frame.
        Assert.Equal("False", PlayerPrefs.GetString("Winner", ""));
        PlayerPrefs.SetString("Sound", "OFF");
        PlayerPrefs.SetString("Music", "OFF");
        // Reloading Main at build index 0 and running one frame makes the menu read the Sound and
        // Music settings again.
        SceneManager.LoadScene(0);
        Engine.Frame();
        Assert.EndsWith("soundOffSprite, music button musicOffSprite, music paused", Game.Status());
    }

    [Fact]
    public void StartLoadsLevel1() => Assert.Contains("Level1: player at (0.00, 0.50)", Play("start"));

    [Fact]
    public void QuitEndsTheGame()
    {
        Play("quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SoundOffSilencesGameSounds()
    {
        // All four clips on the player have names ending in "Clip", so a missing "Clip" means no
        // game sound played.
        Assert.DoesNotContain("Clip", Play("sound", "start", "right 40", "hit 10", "kill"));
        Assert.Contains("sound button soundOffSprite", output.ToString());
    }

    [Fact]
    public void MusicOffPausesItInLevelsToo()
    {
        // The newline at the end comes from WriteLine in Play, which ends each status line with
        // it.
        Assert.EndsWith("musicOffSprite, music paused\n", Play("music"));
        Game.Run("start");
        FindObjectOfType<MyBackgroundMusic>().GetComponent<AudioSource>().Play();
        // The music is started by hand, so this check expects the stored OFF setting to pause it
        // again within one frame.
        Assert.EndsWith("music paused", Game.Run("wait"));
    }

    [Fact]
    public void OneMusicLastsAndLastKeyShowsWinner()
    {
        // The first two levels are crossed in one run, and a single MyBackgroundMusic is expected
        // to remain afterwards.
        Assert.Matches("Level2: .*music playing\n(.*\n)*Main: winner screen shown", Play("start", "right 40", "wait 100", "right 60", "wait 100"));
        Assert.Single(FindObjectsOfType<MyBackgroundMusic>());
        SceneManager.LoadScene(0);
        Engine.Frame();
        Assert.StartsWith("Main: winner screen hidden", Game.Status());
    }

    [Fact]
    public void KeyboardRunsAndFaces() =>
        Assert.Matches("1.00, 0.50. facing right, .*Run Idle(.*\n)*.*0.50, 0.50. facing left, .*[[]Idle]", Play("start", "right 10", "left 5", "wait"));

    [Fact]
    public void ScreenButtonsMoveAndJumpOnce()
    {
        Assert.Matches("0.50, 0.50.*\n.*0.50, 0.50.*\n.*0.40, 0.50. facing left.*\n.*0.40.*\n.*0.50, 0.50. facing right",
            Play("start", "rightdown", "wait 4", "rightup", "leftdown", "leftup", "moveright"));
        Assert.Matches("5.80(.*\n)*.*5.80", Play("start", "jumpbutton", "wait 60", "jumpbutton"));
    }

    [Fact]
    public void JumpOnlyFromTheGround() =>
        Assert.Matches("4.80.*[[]Jump].*\n.*4.71.*\n.*0.50.*0.00.*[[]Idle]", Play("start", "jump", "jump", "wait 60"));

    [Fact]
    public void HitBlinksAndLastLifeRestarts() =>
        Assert.Matches("hitClip\n.*hidden.*life 70.*\n.*visible.*\n.*hidden.*\n.*visible.*\n.*\n.*at .0.00.*visible.*life 100",
            Play("start", "right 5", "hit 30", "wait 7", "wait 7", "wait 7", "hit 70"));

    /// <summary>
    /// Walking back over the heart's spot must leave life at 200, so the heart adds life only once.
    /// </summary>
    [Fact]
    public void HeartAddsLifeOnce() => Assert.Matches("coinClip\n.*life 200.*\n.*\n.*life 200", Play("start", "right 15", "left 15", "right 15"));

    [Fact]
    public void KeyOpensNextLevelTwoSecondsLater()
    {
        Play("start", "right 40");
        // In Level1 the key sits at x 4, and the particle copy is expected near it, beyond x 3.2.
        Assert.Contains(Engine.objects, o => o.name == "KeyParticles(Clone)" && o.transform.position.x > 3.2f);
        // A second Play starts a new game. The load is expected not to have happened after "wait
        // 90" but to have happened after "wait 10", with a "Level Name is" line printed before the
        // first Level2 status.
        Assert.Matches("keyClip\n(Level1.*\n){2}Level Name is: Level2\nLevel2: player at .0.00", Play("start", "right 40", "wait 90", "wait 10"));
    }

    [Fact]
    public void KillPlaysItsClip() => Assert.Contains("plays killEnemyClip", Play("start", "kill"));

    [Fact]
    public void PrincessSingsWhenTouched() => Assert.Contains("plays princess", Play("start", "right 40", "wait 100", "right 35"));
}
