/*
 * Acts as the shared game-state hub: the first instance seen in Awake becomes the static instance,
 * and its methods tell UiManager, ScoreManager and the platform spawner to start or stop.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    public bool gameOver;
    public bool gameWon;

    void Awake()
    {
        if(instance == null){
            instance = this;
        }
    }
    void Start()
    {
        gameOver = false;
        gameWon = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame once either flag is set, so StopKeepingScore is called repeatedly.
        if(gameOver || gameWon){
            UiManager.instance.StopKeepingScore();
        }
    }
    public void StartGame(){
        UiManager.instance.GameStart();
        ScoreManager.instance.startScore();
        // Found by object name, so the spawner must be named exactly PlatformSpawner.
        GameObject.Find("PlatformSpawner").GetComponent<PlatformSpawner>().StartSpawningPlatforms();
    }

    public void GameOver(){
        gameOver = true;
        UiManager.instance.GameOver();
        ScoreManager.instance.stopScore();
    }

    public void GameWon(){
        gameWon = true;
        UiManager.instance.GameWonChangePanel();
        UiManager.instance.GameOver();
        ScoreManager.instance.stopScore();
    }
}
