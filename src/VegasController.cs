using UnityEngine;

public class VegasController : MonoBehaviour
{
    private Rigidbody rb;

    [SerializeField]
    private float speed;

    // Use this for initialization
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// One-off world-forward velocity; rb is already set because Awake runs before Start.
    /// </summary>
    void Start()
    {
        rb.velocity = Vector3.forward * speed;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
