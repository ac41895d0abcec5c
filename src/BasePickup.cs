using UnityEngine;

/// <summary>
/// Loot a player collects by touch or by dashing across it: its value goes to the score and its
/// boost, if any, to that player's queue. Left lying, it expires.
/// </summary>
public class BasePickup : MonoBehaviour
{
    [SerializeField] private int value;
    // Percent that DropLootHandler's roll of 0 to 100 must stay under.
    [SerializeField] private float dropRate;
    [SerializeField] private PowerUpType boost = PowerUpType.None;
    public float timeSpawned;
    public float destroyDelayInSeconds;

    // Start is called before the first frame update
    void Start()
    {
        timeSpawned = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > timeSpawned + destroyDelayInSeconds)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RayCastPickup(other.gameObject);
        }
    }

    public void RayCastPickup(GameObject player)
    {
        Debug.Log("Picked up " + name + " worth " + value);
        GameObject.Find("GameManager").GetComponent<PersistentData>().scoreIncrement(value);
        if (boost != PowerUpType.None)
        {
            player.GetComponent<boostQue>().addBoostToQ(boost);
        }
        Destroy(gameObject);
    }

    public void overrideValue(int value)
    {
        this.value = value;
    }

    public float getDropRate()
    {
        return dropRate;
    }
}
