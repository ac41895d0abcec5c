/*
 * A bullet is pushed along its forward axis every frame, removed after five seconds, and destroyed
 * on hitting anything except players, enemies or loot; it records the firing GameObject as its
 * owner.
 */
using UnityEngine;

public class BaseBullet : MonoBehaviour
{
    [SerializeField] Rigidbody rb;
    private float spawnedTime;

    GameObject owner;

    [SerializeField] private GameObject HitParticle;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        spawnedTime = Time.time;
    }

    public void setOwner(GameObject owner) {
        this.owner = owner;
    }

    public GameObject getOwner() {
        return this.owner;
    }
    // Update is called once per frame
    void Update()
    {
        // The force is added every frame rather than once, so the bullet keeps accelerating for as
        // long as it lives.
        rb.AddForce(transform.forward * 100);

        if (Time.time > spawnedTime + 5)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
       
        Debug.Log("HItting a  " + collision.gameObject.name);
        if(collision.gameObject.CompareTag("Enemy"))
		{
			Instantiate(HitParticle, collision.gameObject.transform.position, Quaternion.identity);

            Debug.Log("Im > " + collision.gameObject.name + " at > " + collision.gameObject.transform.position);
        }

        // Tag IgnoreCollision still destroys the bullet, while an enemy hit only spawns a hit
        // particle and the bullet flies on.
        if ((!collision.gameObject.CompareTag("Player") && !collision.gameObject.CompareTag("Enemy") && !collision.gameObject.CompareTag("Loot")) || collision.gameObject.CompareTag("IgnoreCollision"))
        {
           
            Instantiate(HitParticle, collision.gameObject.transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }

    }
}
