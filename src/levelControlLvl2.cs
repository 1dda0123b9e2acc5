/*
 * On entering any trigger, shows a final score in deadText: ScoringSystemLvl2.theScore plus
 * script.stamina plus the saved PlayerPrefs "score", which is 0 if never saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelControlLvl2 : MonoBehaviour
{
    public GameObject deadText;
    public float highScore;
    public int score;


    void OnTriggerEnter(Collider other)
    {
        deadText.GetComponent<Text>().text = "GAME FINISHED!!! " +
                                                  "FINAL SCORE: " +
                                                  (ScoringSystemLvl2.theScore + script.stamina+PlayerPrefs.GetInt("score")).ToString();
    }
}
