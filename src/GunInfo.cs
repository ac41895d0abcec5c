/*
 * A gun fires on its own coroutine: fireGun stores who fires, from where, and whether the trigger
 * is held, and FiringRoutine, started in Start, reads those fields each tick to spawn bullets
 * carrying the owner. currentAmmo starts at maxAmmo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunInfo : MonoBehaviour
{
    [SerializeField]
    public float fireRate;
    [SerializeField]
    private Mesh GunMesh;
    [SerializeField]
    public float Damage;
    public bool isFiring;
    [SerializeField]
    public GameObject Bullet;
    public GameObject GunTransform;
    [SerializeField] 
    public int maxAmmo;
    public int currentAmmo;
    public GameObject OwningPlayer;
    [SerializeField]
    public Material GunMat;



    // Start is called before the first frame update
    void Start()
    {
        currentAmmo = maxAmmo;
        StartCoroutine(FiringRoutine());

        GetComponent<MeshFilter>().mesh = GunMesh;
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Must be called with true before any bullet can spawn, since FiringRoutine needs GunTransform
    /// and OwningPlayer set.
    /// </summary>
    public void fireGun(GameObject Player,GameObject GunTransform, bool isFiring)
	{
        this.GunTransform = GunTransform;
        this.isFiring = isFiring;
        OwningPlayer = Player;

        Debug.Log("Fire Method");
    }

    public Mesh getGunMesh()
	{
        return GunMesh;
	}

    //I want the gun to fire asynchronously so I'm using a couroutine
    public virtual IEnumerator FiringRoutine()
    {
        while (true)
        {
            Debug.Log("FireRout " + isFiring.ToString());

            if (isFiring)
            {
                Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 20, Color.red);


                Debug.Log("Fire " + isFiring.ToString());
                Instantiate(Bullet, GunTransform.transform.position, OwningPlayer.transform.rotation).GetComponent<BaseBullet>().setOwner(OwningPlayer);
            }

            // fireRate is in tenths of a second between shots, e.g. 2 gives 0.2 s; the wait runs
            // even while not firing, so a shot can trail a press by up to one interval.
            yield return new WaitForSeconds(fireRate * .1f);
        }
    }
}
