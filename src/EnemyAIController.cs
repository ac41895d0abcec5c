using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks its enemy to its target, the treasure pile at first, and handles its death once.
/// </summary>
public class EnemyAIController : MonoBehaviour
{
    public Transform target;
    public bool isThief;
    public bool stoleLoot;
    [SerializeField] private GameObject ragDoll;
    private NavMeshAgent agent;
    private int hitsTaken;
    private bool isDead;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        SetTarget(GameObject.Find("TreasurePile").transform);
    }

    // Update is called once per frame
    void Update()
    {
        // The agent keeps following a moving target.
        if (target != null)
        {
            agent.destination = target.position;
        }
    }

    public void SetTarget(Transform target)
    {
        this.target = target;
    }

    public void overrideAgentDestination(Transform destination)
    {
        GetComponent<NavMeshAgent>().destination = destination.position;
    }

    private void OnCollisionEnter(Collision collision)
    {
        BaseBullet bullet = collision.gameObject.GetComponent<BaseBullet>();
        if (bullet != null && ++hitsTaken >= GetComponent<EnemyData>().HitsRequired)
        {
            HandleDeath(bullet.getOwner());
        }
    }

    /// <summary>
    /// Leaves the ragdoll, which counts the death, drops loot and removes the enemy. A thief
    /// carrying loot drops the 100 it took; others drop when the percent roll passes.
    /// </summary>
    public void HandleDeath(GameObject killer = null)
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        Instantiate(ragDoll, transform.position, transform.rotation);

        DropLootHandler dropLootHandler = GetComponent<DropLootHandler>();
        if (isThief && stoleLoot)
        {
            dropLootHandler.dropStolenLoot(100);
        }
        else if (Random.Range(0, 100) < GetComponent<EnemyData>().chance())
        {
            dropLootHandler.dropLoot(killer);
        }
        Debug.Log("Enemy died " + name);
        Destroy(gameObject);
    }
}
