using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps menu music playing across MainMenu and Lobby, removing itself elsewhere.
/// </summary>
public class PleaseDontStopTheMusic : MonoBehaviour
{
    private static PleaseDontStopTheMusic instance;

    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        // Checked each frame, so the object is destroyed in the first frame of any other scene.
        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
        if (SceneManager.GetActiveScene().name != "Lobby")
		{
                Destroy(this.gameObject);
		}
        
        
        }
    }

	private void Awake()
	{
        // A menu loaded again brings its own copy; the one already playing stays.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);

    }
}
