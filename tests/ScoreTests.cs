/*
 * Check the score rules of ScoreManager and the end panels of UiManager on small scenes that are
 * built by hand rather than loaded. EmptyScene replaces the builder with one that adds nothing and
 * clears PlayerPrefs, so each test starts with no stored scores. All test classes share static
 * state: Engine, Scenes, PlayerPrefs, ScoreManager.score and the redirected console. That is why
 * the assembly attribute turns off parallel test runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScoreTests
{
    static void EmptyScene()
    {
        Engine.build = _ => { };
        Engine.Load(0);
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void StopScoreStoresTheFirstScoreAndThenOnlyABetterOne()
    {
        EmptyScene();
        var scores = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        ScoreManager.score = 5;
        scores.stopScore();
        Assert.Equal(5, PlayerPrefs.GetInt("highScore"));
        ScoreManager.score = 9;
        scores.stopScore();
        Assert.Equal(9, PlayerPrefs.GetInt("highScore"));
        ScoreManager.score = 3;
        scores.stopScore();
        // A lower score is still stored as the last score, while highScore keeps 9.
        Assert.Equal(3, PlayerPrefs.GetInt("score"));
        Assert.Equal(9, PlayerPrefs.GetInt("highScore"));
    }

    static UiManager Game()
    {
        EmptyScene();
        new GameObject("GameController").AddComponent<GameController>();
        // The ScoreManager gets a Text for its score display here, since nothing else in the
        // hand-built scene would supply one.
        new GameObject("ScoreManager").AddComponent<ScoreManager>().scoreText = new GameObject("Score").AddComponent<Text>();
        var ui = new GameObject("UiManager").AddComponent<UiManager>();
        ui.gameOverPanel = new GameObject("GameOverPanel");
        ui.gameWonPanel = new GameObject("GameWonPanel");
        ui.gameOverPanel.SetActive(false);
        ui.gameWonPanel.SetActive(false);
        ui.finalScoreText = new GameObject("FinalScore").AddComponent<Text>();
        ui.highScoreText = new GameObject("HighScore").AddComponent<Text>();
        // One frame runs so that the new components start up before the tests use
        // GameController.instance.
        Engine.Frame();
        return ui;
    }

    [Fact]
    public void GameOverShowsTheGameOverPanel()
    {
        UiManager ui = Game();
        GameController.instance.GameOver();
        Assert.True(ui.gameOverPanel.activeSelf);
        Assert.False(ui.gameWonPanel.activeSelf);
    }

    [Fact]
    public void GameWonShowsTheWonPanelWithTheFinalAndHighScore()
    {
        UiManager ui = Game();
        // The lost panel is kept in a local reference, so the check below reads the same object
        // after the win is shown.
        GameObject lostPanel = ui.gameOverPanel;
        ScoreManager.score = 7;
        GameController.instance.GameWon();
        // A frame passes before the texts are read. Because PlayerPrefs was cleared, a score of 7
        // is also the high score, and both texts show 7.
        Engine.Frame();
        Assert.True(ui.gameWonPanel.activeSelf);
        Assert.False(lostPanel.activeSelf);
        Assert.Equal("7 Final Score", ui.finalScoreText.text);
        Assert.Equal("7 High Score", ui.highScoreText.text);
    }
}
