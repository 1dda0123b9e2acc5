using UnityEngine;
using UnityEngine.UI;

public class ScoringSystemLvl2 : MonoBehaviour
{
    public GameObject scoreText;
    /// <summary>
    /// Static and never reset here, so it persists across scene reloads.
    /// </summary>
    public static int theScore;

     // Update is called once per frame
    void Update()
    {
        scoreText.GetComponent<Text>().text = "SCORE: " + theScore;
    }
}
