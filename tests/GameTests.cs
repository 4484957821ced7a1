/*
 * Feeds input lines to Program.Play on a freshly loaded scene and checks the score and quality
 * texts, the health slider, planet states and console output. Each test's constructor captures
 * Console output, puts Time.timeScale back to 1 and reloads the scene, since player components,
 * Scene's fields and the time scale are static and would carry over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts' events are static: the tests stay in one class, which xunit runs one test at a time.
public class GameTests
{
    private StringWriter output = new();

    public GameTests(){
        Console.SetOut(output);
        Time.timeScale = 1;
        Program.LoadGame();
    }

    [Fact]
    public void KeysShootWithTheirMovement(){
        var types = new List<MovementType>();
        // Held in a variable so the same delegate is unsubscribed; the static event would
        // otherwise keep it into later tests.
        Action<MovementType> record = types.Add;
        InputBroadcast.onGameInput += record;
        Program.Play("z x n m");
        InputBroadcast.onGameInput -= record;
        Assert.Equal(new[] { MovementType.Left, MovementType.Right, MovementType.Straight, MovementType.Straight }, types);
    }

    [Fact]
    public void ShotOnTheLineIsPerfect(){
        // 0.3 s is Math.Round(43.2) = 43 frames before the single N frame.
        Program.Play("0.3 n");
        Assert.Equal("110", Scene.scoreText.text);
        Assert.Equal("Perfect", Scene.qualityText.text);
        Assert.Equal(new Vector3(1, 1, 0), Scene.qualityText.transform.position);
    }

    /// <summary>
    /// 0.27 s is 39 frames and 0.22 s is 32, so these rows differ only in the wait before N; a lone
    /// n shoots on the first frame, and the last row shoots twice.
    /// </summary>
    [Theory]
    [InlineData("0.27 n", "Great", "60")]
    [InlineData("0.22 n", "Good", "30")]
    [InlineData("n", "Miss", "10")]
    [InlineData("0.3 z", "Miss", "10")]
    [InlineData("0.3 n 0.3 n", "Miss", "110")]
    public void GradeFollowsAngleAndKey(string line, string quality, string score){
        Program.Play(line);
        Assert.Equal(quality, Scene.qualityText.text);
        Assert.Equal(score, Scene.scoreText.text);
    }

    [Fact]
    public void LastTargetBecomesThePlanet(){
        Program.Play("0.3 n");
        Assert.False(Scene.target.activeSelf);
        Assert.Equal(Color.red, Scene.second.GetComponent<SpriteRenderer>().color);
        Program.Play("0.3 z 0.01");
        Assert.False(Scene.first.activeSelf);
        Assert.True(Scene.third.activeSelf);
        Assert.Equal(Color.red, Scene.third.GetComponent<SpriteRenderer>().color);
    }

    [Theory]
    [InlineData("z", MovementType.Left)]
    [InlineData("n", MovementType.Right)]
    public void ShotSetsTheNextPlanetsTurn(string key, MovementType type){
        Program.Play("0.3 n 0.3 " + key);
        Assert.Equal(type, Scene.second.GetComponent<TargetMovement>().GetMoveType);
    }

    [Fact]
    public void HealthDrainsFromTheFirstKeyAndMissLowersIt(){
        Program.Play("1 n 1");
        // Plays 144 frames, N, then 144 more; the float slider is compared as a double rounded to
        // two places.
        Assert.Equal(0.7, Scene.slider.value, 2);
    }

    [Fact]
    public void EmptyBarLosesAndReloads(){
        Program.Play("0.3 x 11");
        Assert.Contains("You lost!", output.ToString());
        // After a reload Build makes a new slider set to 1 and a new score text whose text is
        // still null.
        Assert.Equal(1, Scene.slider.value);
        Assert.Null(Scene.scoreText.text);
    }

    [Fact]
    public void HealthAddsScoreEverySecond(){
        Program.Play("n 2.5");
        Assert.Equal("23", Scene.scoreText.text);
    }

    [Fact]
    public void LastPlanetWinsAndStopsTimeAndScore(){
        Program.Play("0.3 n 0.3 z 0.3 x");
        Assert.Contains("You Win!", output.ToString());
        Assert.Contains("Total Score: 310", output.ToString());
        Assert.Equal(0, Time.timeScale);
        // deltaTime is seconds times timeScale, so without this reset the 288 frames below would
        // pass no time and show nothing about the score stopping.
        Time.timeScale = 1;
        Program.Play("2");
        Assert.Equal("310", Scene.scoreText.text);
    }

    [Fact]
    public void RRestartsAfterAWin(){
        // The trailing 0.01 is one more frame, and a scene asked for with SceneManager.LoadScene
        // loads only at the start of the next Player.Frame.
        Program.Play("0.3 n 0.3 z 0.3 x r 0.01");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Scene.target.activeSelf);
        Assert.Null(Scene.scoreText.text);
    }
}
