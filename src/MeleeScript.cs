using UnityEngine;

/// <summary>
/// Sword component whose swing and hit hooks do nothing yet.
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
        }

    }


}
