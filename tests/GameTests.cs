/*
 * Plays the game through Host with the same text commands a player would type, and checks either
 * the returned status line or components found by name. xUnit builds a new instance, and so a new
 * Host, for each test. Its constructor resets the time scale and the quit flag and loads
 * StartScene, which destroys whatever the previous test built. Ink turns the wall's face colour
 * into a button name through that colour's index in the wall's colour list, so running Ink gives a
 * correct answer and running Wrong, the first other name, gives an incorrect one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static state: the singleton, Time.timeScale, the requested scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly Host host = new Host();

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static MovingWall Wall => Find<MovingWall>("Wall");
    static string Score => Find<Text>("Score").text;
    static string Ink => Host.ColourNames[Array.IndexOf(Wall.allColors, Wall.wallText.faceColor)];
    static string Wrong => Host.ColourNames.First(name => name != Ink);

    [Fact]
    public void StartLoadsTheGame()
    {
        Assert.StartsWith("GameScene", host.Run("start"));
    }

    [Fact]
    public void TheRoundButtonCountsOnlyClicksInsideItsCircle()
    {
        // (55,55) lies in the button's square but about 63.6 from its centre (100,100), outside
        // the radius of 50; (140,100) below is 40 away.
        Assert.Equal("StartScene", host.Run("start 55 55"));
        Find<Button>("start").interactable = false;
        // A button that is not interactable ignores even a click at its centre.
        Assert.Equal("StartScene", host.Run("start"));
        Find<Button>("start").interactable = true;
        Assert.StartsWith("GameScene", host.Run("start 140 100"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Quit is read first, so start is never run and GameScene is never printed.
        Console.SetIn(new StringReader("quit\nstart\n"));
        Host.Main();
        Assert.DoesNotContain("GameScene", output.ToString());
    }

    [Fact]
    public void TheWallSlidesRightSpeedingUpToMaxSpeed()
    {
        host.Run("start");
        Assert.Equal(Vector3.up, Wall.transform.position);
        Assert.Contains(Wall.wallText.text, Host.ColourNames);
        host.Run("wait 0.5");
        Assert.Equal(1.604, Wall.transform.position.x, 3);
        Wall.maxSpeed = 3.4f;
        host.Run("wait 0.5");
        Assert.Equal(3.304, Wall.transform.position.x, 3);
    }

    [Fact]
    public void OnlyTheInksButtonScoresAndEveryAnswerSendsTheWallBack()
    {
        host.Run("start");
        host.Run("wait 0.5");
        host.Run(Wrong);
        Assert.Equal("0", Score);
        Assert.Equal(Vector3.up, Wall.transform.position);
        host.Run("wait 0.5");
        host.Run(Ink);
        Assert.Equal("1", Score);
        Assert.Equal(Vector3.up, Wall.transform.position);
    }

    [Fact]
    public void AButtonWhoseLabelIsNotItsColoursNeverScores()
    {
        host.Run("start");
        游戏管理 manager = Find<游戏管理>("GameManager");
        foreach (string name in Host.ColourNames)
        {
            Find<Button>(name).GetComponentInChildren<Text>().text = "?";
        }
        for (int round = 0; round < 5; round++)
        {
            host.Run(Ink);
        }
        Assert.Equal(0, manager.score);
    }

    [Fact]
    public void TheWallWithinOneUnitOfThePlayerLoses()
    {
        host.Run("start");
        // 2.68 s is 134 fixed steps with the game still running, and the next single step ends it.
        Assert.StartsWith("GameScene", host.Run("wait 2.68"));
        Assert.Equal("LoseScene", host.Run("wait 0.02"));
    }

    [Theory]
    [InlineData("+++++", "WinScene")]
    [InlineData("--+++", "WinScene")]
    [InlineData("---++", "LoseScene")]
    public void TheAnswerAfterAllFiveColoursEndsTheGame(string answers, string scene)
    {
        host.Run("start");
        游戏管理 manager = Find<游戏管理>("GameManager");
        HashSet<string> words = new HashSet<string>();
        HashSet<string> inks = new HashSet<string>();
        string status = null;
        foreach (char answer in answers)
        {
            words.Add(Wall.wallText.text);
            inks.Add(Ink);
            // A '+' answers with the ink's button and a '-' with another one; the status after the
            // fifth answer names the final scene.
            status = host.Run(answer == '+' ? Ink : Wrong);
        }
        Assert.Equal(scene, status);
        Assert.Equal(answers.Count(answer => answer == '+'), manager.score);
        // Each round shows a different word and a different ink, so five rounds use all five of
        // each.
        Assert.Equal(5, words.Count);
        Assert.Equal(5, inks.Count);
    }

    [Fact]
    public void SettingsPauseTheWallAndTheButtonsUntilClosed()
    {
        host.Run("start");
        host.Run("settings");
        host.Run("wait 1");
        host.Run(Ink);
        // While settings are open, a second's wait leaves the wall at 0 and the colour click does
        // not score.
        Assert.EndsWith("x=0.00 score=0 settings=open", host.Run("wait 1"));
        host.Run("close");
        host.Run("wait 1");
        Assert.True(Wall.transform.position.x > 0f);
        host.Run(Ink);
        Assert.EndsWith("x=0.00 score=1 settings=closed", host.Status());
    }

    [Fact]
    public void MenuGoesBackToTheStartMenuWithTimeRunning()
    {
        host.Run("start");
        host.Run("settings");
        Assert.Equal("StartScene", host.Run("menu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PlayingAgainStartsAFreshGame()
    {
        host.Run("start");
        host.Run(Ink);
        host.Run("wait 3");
        host.Run("start");
        // The singleton must point at the new scene's manager, not at the one destroyed with the
        // old game.
        Assert.Same(Find<游戏管理>("GameManager"), 游戏管理.Instance);
        Assert.Equal("0", Score);
        Assert.Equal(4, Wall.availableColors.Count);
    }
}
