using UnityEngine;

/// <summary>
/// Enemy sword: a hit kills a player who is not invincible; the swing hook does nothing yet.
/// </summary>
public class MeleeScript : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SwingSword() {

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnCollisionEnter(Collision collision)
    {

      
        if(collision.gameObject.CompareTag("Player"))
        {
            TopDownPlayerController player = collision.gameObject.GetComponent<TopDownPlayerController>();
            if (!player.invincible)
            {
                player.setDead();
            }
        }

    }


}
