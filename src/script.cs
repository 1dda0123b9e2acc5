/*
 * Each frame copies stamina from the "bigvegas" object's charController into static stamina and
 * shows it in scoreText.
 */
using UnityEngine;
using UnityEngine.UI;

public class script : MonoBehaviour
{

    public Text scoreText;
    public static float stamina;

    void Start()
    {
    
    }


    // Update is called once per frame
    void Update()
    {
        stamina = GameObject.Find("bigvegas").GetComponent<charController>().stamina;
        scoreText.text = stamina.ToString();
    }


}
