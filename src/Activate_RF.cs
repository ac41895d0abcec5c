/*
 * A player entering this trigger is switched to rapid fire through their TopDownPlayerController.
 */
using UnityEngine;

public class Activate_RF : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<TopDownPlayerController>().RapidFire();
        }
    }
}
