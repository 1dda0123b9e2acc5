/*
 * Loads build scene 2 on a win and, on the first EndGame call, reloads SampleScene after two
 * seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMng : MonoBehaviour
{

    private bool endGame = false;

    public UnityEngine.UI.Text txt;

    public void WinGame()
    {
        SceneManager.LoadScene(2);
    }

    public void EndGame()
    {
        // The flag keeps repeated calls from scheduling more restarts.
        if (endGame == false)
        {
            endGame = true;
            Debug.Log("End Game");
            Invoke("Restart", 2f);
        }
    }

    void Restart()
    {
        SceneManager.LoadScene("SampleScene");
    }


}
