/*
 * A projectile whose mesh and sphere collider can be toggled separately; while its trigger is on,
 * touching an enemy calls that enemy's HandleDeath.
 */
using UnityEngine;

public class HumanBullet : MonoBehaviour
{

    SphereCollider s_collider;
    MeshRenderer meshRenderer;

    // Start is called before the first frame update
    void Start()
    {
        s_collider = GetComponent<SphereCollider>();
        meshRenderer = GetComponent<MeshRenderer>();

    }

    /// <summary>
    /// Each call flips the current state, so two calls restore it; Start must have run first so the
    /// component is cached.
    /// </summary>
    public void toggleMesh() {

     meshRenderer.enabled = !meshRenderer.enabled;

    }
    public void toggleCollider() {

        s_collider.enabled = !s_collider.enabled;

    }
    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
      if(other.gameObject.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<EnemyAIController>().HandleDeath();
        }
    }
}
