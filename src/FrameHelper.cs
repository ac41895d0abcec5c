using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors this object's RawImage visibility onto another frame image.
/// </summary>
public class FrameHelper : MonoBehaviour
{
    [SerializeField] RawImage frame;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Copied every frame, so the frame follows toggles with up to one frame of lag.
        frame.enabled = GetComponent<RawImage>().enabled;
    }
}
