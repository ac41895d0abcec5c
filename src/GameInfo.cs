using UnityEngine;

/// <summary>
/// Gives other scripts the pause canvas set in the inspector.
/// </summary>
public class GameInfo : MonoBehaviour
{
    [SerializeField] private GameObject PauseCanvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public GameObject GetPauseCanvas()
	{
        return PauseCanvas;
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
