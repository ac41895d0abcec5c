using UnityEngine;

public enum PowerUpType { Speed, Strength, None };

/// <summary>
/// Holds a single power-up kind given through its constructor.
/// </summary>
public class BoostNode : MonoBehaviour
{
   

    private PowerUpType boost;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// MonoBehaviours are not meant to be built with new, so this constructor only runs when code
    /// calls it directly.
    /// </summary>
    public BoostNode(PowerUpType boost)
	{
        this.boost = boost;
	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
