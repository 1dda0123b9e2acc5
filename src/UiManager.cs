using UnityEngine;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{
    public static UiManager instance;
    public GameObject startPanel;
    public GameObject gameOverPanel;
    public GameObject gameWonPanel;
    public Text scoreText;
    public Text finalScoreText;
    public Text highScoreText;

    void Awake()
    {
        if(instance == null){
            instance = this;
        }
    }

    public void GameStart(){
        startPanel.SetActive(false);
    }

    public void GameOver(){
        gameOverPanel.SetActive(true);
    }

    /// <summary>
    /// From here on GameOver shows the won panel instead.
    /// </summary>
    public void GameWonChangePanel(){
        gameOverPanel = gameWonPanel;
    }

    // Running score while the game goes on; its own text, so it never fights StopKeepingScore.
    public void StartKeepingScore(){
        scoreText.text = ScoreManager.score + " Score";
    }

    // Final and high score as ScoreManager.stopScore stored them.
    public void StopKeepingScore(){
        finalScoreText.text = PlayerPrefs.GetInt("score") + " Final Score";
        highScoreText.text = PlayerPrefs.GetInt("highScore") + " High Score";
    }
}
