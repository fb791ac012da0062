/*
 * Drives the example's two levels through the player loop with xUnit, checking the preferences
 * file, the menu's state, the console log and which objects are active. Every test shares static
 * engine state, so parallel runs are turned off. The constructor resets that state before each
 * test: it loads a fresh level 0, clears the quit flags, points preferences at a new temporary
 * file and captures standard output. run advances the clock in equal frames, and click holds a
 * click for a single 0.1 s frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the scripts in the example's levels, frame by frame through the player loop.
public class GameTests {
    /// <summary>
    /// The log lines of PlayerLoop.log and Player's output land here once Console.SetOut runs.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests() {
        Application.levelBuilder = Player.build;
        Application.LoadLevel(0);
        // A zero-length frame runs no fixed step, and it applies the pending load. The new menu's
        // Start waits for the test's first frame.
        PlayerLoop.frame(0);
        Menu.isQuit = false;
        Application.quitRequested = false;
        // Setting the path drops the cached preferences, so Start reads this new empty file.
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
    }

    static void run(double seconds, float frame = 0.1f) {
        // The step count is rounded: 0.2 / 0.1 gives 2 frames, and 1 / 0.01 gives 100.
        for (var i = 0; i < Math.Round(seconds / frame); i++) PlayerLoop.frame(frame);
    }

    static void click(float x, float y) {
        Input.click = (x, y);
        run(0.1);
    }

    [Theory]
    [InlineData("", "True", "True")]
    [InlineData("MusicOn=False\nSoundOn=other", "False", "True")]
    [InlineData("MusicOn=other\nSoundOn=False", "True", "False")]
    public void SettingsAtStartAreRewrittenAndSaved(string stored, string music, string sound) {
        // Going by the rows, a stored False is kept, and any other value is saved as True,
        // including a missing one.
        File.WriteAllText(PlayerPrefs.path, stored);
        run(0.1);
        Assert.Equal(new[] { "MusicOn=" + music, "SoundOn=" + sound }, File.ReadAllLines(PlayerPrefs.path));
    }

    [Fact]
    public void MusicButtonFlipsTheFlagAndTheMusicFollowsNextFrame() {
        // The first frame runs the menu's Start, which sets the flags before any click.
        run(0.1);
        click(200, 350);
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.True(Player.menu.audio.enabled);
        run(0.1);
        Assert.False(Player.menu.audio.enabled);
        click(200, 350);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Contains("menu PlayOneShot 2", output.ToString());
        run(0.1);
        Assert.True(Player.menu.audio.enabled);
    }

    [Fact]
    public void SoundButtonFlipsTheFlag() {
        click(200, 480);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        click(200, 480);
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
    }

    [Fact]
    public void QuitDialogOpensOnEscapeAndHidesTheMenuUntilNoOrYes() {
        Input.key = KeyCode.Escape;
        run(0.1);
        Assert.True(Menu.isQuit);
        // The dialog is open, so a click on the music button changes nothing.
        click(200, 350);
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        click(870, 465);
        Assert.False(Menu.isQuit);
        Assert.False(Application.quitRequested);
        Input.key = KeyCode.Escape;
        // Escape and the click fall in the same frame.
        click(380, 465);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void PlayStartsTheIndicatorThenLoadsLevel1() {
        click(200, 230);
        var log = output.ToString();
        Assert.Equal(1, Application.loadedLevel);
        // The lower bound of 0 fails if the indicator line is missing.
        Assert.InRange(log.IndexOf("activity indicator Large"), 0, log.IndexOf("LoadLevel 1"));
    }

    [Fact]
    public void CloseButtonGoesAfterItsFirstClick() {
        click(950, 170);
        Assert.False(Player.menu.closeDialog);
    }

    [Fact]
    public void IntroCutsTheCamerasThenSwapsHeliForThePlayer() {
        Application.LoadLevel(1);
        // The first frame loads level 1, and the second runs Start. The steps then land at 5, 5.4,
        // 8, 8.4, 10 and 10.4 s.
        run(0.2);
        foreach (var (after, active) in new[] { (4.8, "heli cam1"), (0.4, "heli cam2"), (2.6, "heli cam2"), (0.4, "heli cam1"), (1.6, "heli cam1"), (0.4, "cam1 playermobile") }) {
            run(after);
            Assert.StartsWith("active: " + active + ",", Player.status());
        }
    }

    [Theory]
    [InlineData(0.1f)]
    [InlineData(0.01f)]
    public void AforcPushesAlongZByHoverForcePerSecond(float frame) {
        Application.LoadLevel(1);
        // One frame loads the level. After that, 1 s holds 50 fixed steps of 0.02 s, and each push
        // of 2 adds 0.04, which reaches z = 2.
        run(0.1);
        run(1, frame);
        var velocity = Player.heli.GetComponent<Rigidbody>().velocity;
        // Only z is rounded, so x and y must be exactly 0.
        Assert.Equal(new Vector3(0, 0, 2), velocity with { z = MathF.Round(velocity.z, 4) });
    }
}
