using UnityEngine;

/// <summary>
/// Child trigger that points its parent enemy at the player who enters.
/// </summary>
public class AIPerception : MonoBehaviour
{
    EnemyAIController aiControl;
    // Start is called before the first frame update
    void Start()
    {
        aiControl = GetComponentInParent<EnemyAIController>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    private void OnTriggerEnter(Collider other)
    {
        // Skips a player already targeted, and thieves never switch target this way.
        if (other.CompareTag("Player") && aiControl.target != other.gameObject.transform && !aiControl.isThief)
        {
            Debug.Log("UMB: " + other.name + " Entered");
            aiControl.SetTarget(other.transform);
            aiControl.overrideAgentDestination(other.transform);
        }
    }
    
}
