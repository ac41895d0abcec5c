using UnityEngine;

/// <summary>
/// Destroys its object once the inspector lifespan has passed since Start.
/// </summary>
public class LifeSpanHelper : MonoBehaviour
{
    private float spawnTime;
    [SerializeField] private float LifespanInSeconds;
    // Start is called before the first frame update
    void Start()
    {
        spawnTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.time > spawnTime+LifespanInSeconds)
		{
            Destroy(this.gameObject);
		}
    }
}
