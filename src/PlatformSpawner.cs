/*
 * Builds a path of platforms, each placed one step further along x or z from lastPos, and
 * decorates it with random food, plants and flowers. Start lays 20 platforms at once, then
 * StartSpawningPlatforms adds one every 0.2 s until GameController reports game over. The win
 * pickup goes only on the platform whose count is 15.
 */
using UnityEngine;

public class PlatformSpawner : MonoBehaviour
{
   public GameObject platform;
   public GameObject muffin;
   public GameObject flower;
   public GameObject iceCream;
   public GameObject cake;
   public GameObject croissant;
   public GameObject donnut;
   public GameObject hamburgerGameWon;
   public GameObject tree;
   public GameObject plant;
   private Vector3 lastPos;
   private float size;
   public bool gameOver;
   public int platformCount;

    // Start is called before the first frame update
    void Start()
    {
        platformCount = 0;
        lastPos = platform.transform.position;
        size = platform.transform.localScale.x;
        // This loop counts 1 to 20, so the 15th platform, with the win pickup, is laid out before
        // play starts.
        for(int i=0;i<20;i++){
            SpawnPlatforms();
        }   
        
    }
    public void StartSpawningPlatforms(){
        InvokeRepeating("SpawnPlatforms",0.1f, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
    
          if(GameController.instance.gameOver){
            CancelInvoke("SpawnPlatforms");
        }

    }

    void SpawnPlatforms(){
        // Counted before the gameOver check, so skipped calls still advance the count.
        platformCount++;
       if(gameOver){
            return;
        }
        // The integer range is 0..5: 0-2 steps along x and 3-5 along z, each half the time.
        int rand = Random.Range(0,6);
        if(rand < 3){
            SpawnX(platform);
        }else if(rand >= 3){ 
            SpawnZ(platform);
        }
    }

    void SpawnX(GameObject platform){
        Vector3 pos = lastPos;
        // The step is ten times the template's x scale, so a scale of 0.6 gives 6 units.
        pos.x += size*10;
        lastPos = pos;
        Instantiate(platform, pos,Quaternion.identity);
        if(platformCount == 15)
        {
             Instantiate(hamburgerGameWon,new Vector3(pos.x, pos.y + 3, pos.z),hamburgerGameWon.transform.rotation);
        }
        else
        {
        // The range 0..99 is split into five 20-value bands, one per food, each 20% likely.
        int rand = Random.Range(0,100);
        if(rand < 20){
            Instantiate(muffin,new Vector3(pos.x, pos.y + 4, pos.z),muffin.transform.rotation);
        }else if(rand >= 20 && rand < 40){
            Instantiate(iceCream,new Vector3(pos.x, pos.y + 4, pos.z),iceCream.transform.rotation);
        }else if(rand >= 40 && rand < 60){
            Instantiate(cake,new Vector3(pos.x, pos.y + 4, pos.z),cake.transform.rotation);
            Instantiate(plant,new Vector3(pos.x, pos.y + 2, pos.z),plant.transform.rotation);
        }else if(rand >= 60 && rand < 80){
            Instantiate(croissant,new Vector3(pos.x, pos.y + 4, pos.z),croissant.transform.rotation);
            tree = Instantiate(tree,new Vector3(pos.x, pos.y + 2, pos.z+0.2f),tree.transform.rotation);
        }else if(rand >= 80 && rand <= 100){
            Instantiate(donnut,new Vector3(pos.x, pos.y + 4, pos.z),donnut.transform.rotation);
        }

        rand = Random.Range(0,4);
        // The range is 0..3, so a flower appears one time in four.
        if(rand<1){
            Instantiate(flower,new Vector3(pos.x + 1, pos.y + 4, pos.z),flower.transform.rotation);
        }
        }
    }

    void SpawnZ(GameObject platform){
        Vector3 pos = lastPos;
        pos.z += size*10;
        lastPos = pos;
        Instantiate(platform, pos,Quaternion.identity);
          if(platformCount == 15)
        {
             Instantiate(hamburgerGameWon,new Vector3(pos.x, pos.y + 3, pos.z),hamburgerGameWon.transform.rotation);
        }
        else
        {
        // The z path gets a muffin one time in four instead of the five-way pick.
        int rand = Random.Range(0,4);
        if(rand<1){
            Instantiate(muffin,new Vector3(pos.x, pos.y + 4, pos.z),muffin.transform.rotation);
        }
        rand = Random.Range(0,4); 
        if(rand<1){
            Instantiate(flower,new Vector3(pos.x + 2, pos.y + 4, pos.z),flower.transform.rotation);
        }
        }
    }
}
