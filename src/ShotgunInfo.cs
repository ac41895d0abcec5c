/*
 * A GunInfo whose firing coroutine loops every fireRate * 0.1 seconds. On each tick where isFiring
 * is set, it plays the shot sound and spawns three bullets facing the owning player's rotation,
 * each owned by that player. One bullet sits at the barrel and the other two are one unit either
 * side along world x, whatever the facing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShotgunInfo : GunInfo
{
    [SerializeField]
    private AudioSource ShotgunSound;
    public override IEnumerator FiringRoutine()
    {
        while (true)
        {
            Debug.Log("FireRout " + isFiring);
            if (isFiring)
            {
                ShotgunSound.Play();
                Debug.DrawRay(this.transform.position, this.transform.TransformDirection(Vector3.forward) * 20, Color.red);
                Debug.Log("Fire " + isFiring);
                GameObject bulletRef1 = Instantiate(Bullet, GunTransform.transform.position, OwningPlayer.transform.rotation);
                GameObject bulletRef2 = Instantiate(Bullet, new Vector3(GunTransform.transform.position.x + 1, GunTransform.transform.position.y, GunTransform.transform.position.z), OwningPlayer.transform.rotation);
                GameObject bulletRef3 = Instantiate(Bullet, new Vector3(GunTransform.transform.position.x - 1, GunTransform.transform.position.y, GunTransform.transform.position.z), OwningPlayer.transform.rotation);
                bulletRef1.GetComponent<BaseBullet>().setOwner(OwningPlayer);
                bulletRef2.GetComponent<BaseBullet>().setOwner(OwningPlayer);
                bulletRef3.GetComponent<BaseBullet>().setOwner(OwningPlayer);
                // Each volley spends 3 ammo, so with 2 rounds left a full volley still fires and
                // leaves -1.
                currentAmmo -= 3;
            }
            yield return new WaitForSeconds(fireRate * .1f);
            // The ammo check runs after the wait; at zero or below, the gun unequips itself from
            // the player and destroys its own object, which also stops this coroutine.
            if (currentAmmo <= 0)
            {
                OwningPlayer.GetComponent<TopDownPlayerController>().setGun(null, null);
                Destroy(gameObject);
            }
        }
    }
}
