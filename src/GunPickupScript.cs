using UnityEngine;

/// <summary>
/// Gun pickup that expires ten seconds after spawning unless collected.
/// </summary>
public class GunPickupScript : BasePickup
{
    // Start is called before the first frame update
    void Start()
    {
        timeSpawned = Time.time; destroyDelayInSeconds = 10;
    }

    // Update is called once per frame
    void Update()
    {
        // A gun a player holds is parented to them and never expires.
        if (transform.parent == null && Time.time > timeSpawned + destroyDelayInSeconds) Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Debug.Log("Gun " + other.gameObject.tag);

            other.gameObject.GetComponent<TopDownPlayerController>().setGun(this.GetComponent<GunInfo>(), this.gameObject);

            // Parenting to the player makes the gun travel with them while hidden.
            gameObject.transform.parent=other.gameObject.transform;

            gameObject.GetComponent<MeshRenderer>().enabled = false;
            // Disabling the collider stops other players grabbing the same gun.
            gameObject.GetComponent<SphereCollider>().enabled = false;
        }
    }
}
