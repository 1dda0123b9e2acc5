using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public GameObject ball;
    private Vector3 offset;
    public float lerpRate;
    public bool gameOver;
    // Start is called before the first frame update
    void Start()
    {
        // Offset captured once, so the camera keeps its starting distance from the ball.
        offset = ball.transform.position - transform.position;
        gameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(!gameOver){
            Follow();
        }
    }

    void Follow(){
        Vector3 pos = transform.position;
        Vector3 targetPos = ball.transform.position - offset;
        // Lerp clamps t, so when lerpRate*deltaTime reaches 1 the camera snaps to the target.
        pos = Vector3.Lerp(pos,targetPos,lerpRate * Time.deltaTime);
        transform.position = pos;
    }
}
