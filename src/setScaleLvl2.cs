/*
 * Each frame grows the player's scale by crestere times ScoringSystemLvl2.theScore, then shrinks
 * it by scadere. Once x or z falls to comparatie or below, it shows a death message and reloads
 * the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class setScaleLvl2 : MonoBehaviour
{
    // we will play around with this
    public Vector3 crestere = new Vector3(0.02f, 0, 0.02f);
    public Vector3 scadere = new Vector3(0.0002f, 0, 0.0002f);
    public Vector3 comparatie = new Vector3(1.7f, .2f, 1.7f);


    public GameObject player;
    public GameObject deadText;

    // Update is called once per frame
    void Update()
    {
        
        Vector3 sc = player.transform.localScale;
 
        // With theScore 0, only the 0.0002 shrink applies. With theScore 1, x and z gain 0.0198
        // per frame.
        player.transform.localScale = sc + crestere * ScoringSystemLvl2.theScore;
 
        player.transform.localScale -= scadere;
        
        // The y component of comparatie is never checked.
        if (player.transform.localScale.x<=comparatie.x || player.transform.localScale.z <= comparatie.z)
        {
            deadText.GetComponent<Text>().text = "! ! ! DEAD ! ! !";
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
