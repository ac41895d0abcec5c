using UnityEngine;

/// <summary>
/// Removes a projectile three seconds after it first runs Start.
/// </summary>
public class cannonBallLogic : MonoBehaviour
{
    [SerializeField] Rigidbody rb;
    private float spawnedTime;
    // Start is called before the first frame update
    void Start()
    {
        rb= GetComponent<Rigidbody>();
        spawnedTime = Time.time;

    }

    // Update is called once per frame
    void Update()
    {
        
         // Uses game time, so pausing with timeScale also pauses the lifetime.
         if ( Time.time > spawnedTime + 3)
        {
        Destroy(this.gameObject);
        }
    }
}
