using UnityEngine;

/// <summary>
/// Trigger volume that kills enemies entering it; players pass unharmed.
/// </summary>
public class KillZone : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<EnemyAIController>().HandleDeath();
        }
    }
}
