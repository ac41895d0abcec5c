/*
 * A sword hitbox whose capsule collider is on only while setMeleeState(true) is in effect; an
 * enemy it touches is killed and, unless the owner is in rapid fire, the owner's ammo is reloaded.
 */
using UnityEngine;

public class PlayerMelee : MonoBehaviour
{

    private bool meleeActive;
    [SerializeField] TopDownPlayerController TopDownPlayerControllerRef;

    private AudioSource swordSound;
    // Start is called before the first frame update
    void Start()
    {
        swordSound = GetComponent<AudioSource>();        
    }

	public void setMeleeState(bool state)
	{
		GetComponent<CapsuleCollider>().enabled = state;

        if (state)
        {
            // The sound plays only when the sword switches on, not off.
            swordSound.Play();
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.gameObject + "Collided");

        if (other.gameObject.CompareTag("Enemy"))
        {
            other.gameObject.GetComponent<EnemyAIController>().HandleDeath(this.gameObject);

            if (!TopDownPlayerControllerRef.isRapidFire)
            {
                TopDownPlayerControllerRef.ReloadAmmo();
            }
        }

    }
}
