using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelChangerScript : MonoBehaviour
{
    private Animator animator;

    private int levelToLoad;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // While gameWon holds, FadeToLevel runs every frame and re-sets the fadeOut trigger.
        if(GameController.instance.gameWon){
            FadeToLevel(1);
        }
    }

    public void FadeToLevel(int levelIndex)
    {
        levelToLoad = levelIndex;
    	animator.SetTrigger("fadeOut");
    }
    /// <summary>
    /// Loads whichever index FadeToLevel stored last.
    /// </summary>
    public void OnFadeComplete()
    {
       SceneManager.LoadScene(levelToLoad);
    }
}
