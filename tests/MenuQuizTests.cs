/*
 * Answers the six-question quiz through the MenuScene helper and checks the winning ID: all first
 * answers give Wrath, all second answers Envy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuQuizTests : GameTest
{
    [Fact]
    public void AllFirstAnswersPickWrathAndLoadThePrologAfterTwoSeconds()
    {
        var menu = new MenuScene();
        menu.Answer(new[] { "1", "1", "1", "1", "1", "1" });

        Assert.Equal("Wrath", menu.Winner.getID());
        Assert.Equal("Loading Wrath...", menu.Loader.progressText.text);
        Assert.True(menu.Loader.LoadingScreen.activeSelf);
        // The load waits about two seconds: scene 0 is still active at 1.9 s, and scene 1 is
        // active at 2.1 s.
        Engine.Run(1.9f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(menu.Winner != null, "the winner survives the load");
    }

    [Fact]
    public void AllSecondAnswersPickEnvy()
    {
        var menu = new MenuScene();
        menu.Answer(new[] { "2", "2", "2", "2", "2", "2" });
        Assert.Equal("Envy", menu.Winner.getID());
    }
}
