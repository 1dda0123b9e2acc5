/*
 * Holds the static score, counts it up twice a second once started and on pickups, shows it, and
 * saves it with a high score to PlayerPrefs when stopped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;
    public static int score;

    public int highScore;
    public Text scoreText;
    public bool gameOver;

    void Awake()
    {
        if(instance == null){
            instance = this;
        }
    }

    void Start()
    {
        score = 0;
        PlayerPrefs.SetInt("score",score);
        scoreText.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = score + " Score";
        // Above 1000 it flags game over and calls GameWon every frame while the score stays there.
        if(score > 1000){
            gameOver = true;
            GameController.instance.gameOver = true;
            Camera.main.GetComponent<CameraFollow>().gameOver = true;
            GameController.instance.GameWon();
        }
    }

    public void incrementScore(){
        score++;
    }
    public void startScore(){
        InvokeRepeating("incrementScore",0.1f,0.5f);
    }
    public void stopScore(){
        CancelInvoke("incrementScore");
        PlayerPrefs.SetInt("score", score);
        // The high score is written when it is missing or beaten; ties keep the stored value.
        if(PlayerPrefs.HasKey("highScore")){
            if(score > PlayerPrefs.GetInt("highScore")){
                PlayerPrefs.SetInt("highScore", score);
            }
        }else{
            PlayerPrefs.SetInt("highScore", score);
        }

    }
}
