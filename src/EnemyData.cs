using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Per-enemy tuning read by other components.
/// </summary>
public class EnemyData : MonoBehaviour
{
    NavMeshAgent agent;
    public int HitsRequired;
    public float speed;
    public float dropChance;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a NavMeshAgent on the same object; speed is copied once at Start.
        agent = gameObject.GetComponent<NavMeshAgent>();
        agent.speed = speed;
    }

    public float chance()
	{
        return dropChance;
    }

    // Update is called once per frame
    void Update()
    {
        
    }



}
