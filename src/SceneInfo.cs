/*
 * Holds a scene's next-scene name and player spawn point, and on start writes the persistent score
 * into the UIContainer text.
 */
using UnityEngine;
using TMPro;

public class SceneInfo : MonoBehaviour
{
    [SerializeField] private string nextSceneName;
    [SerializeField] Vector3 playerSpawnPos;
    TextMeshProUGUI scoreText;

    private void Start()
    {
        scoreText = GameObject.Find("UIContainer").GetComponent<TextMeshProUGUI>();
        // Shows the bare number, without the "Score: " prefix that PersistentData writes.
        scoreText.text = GameObject.Find("GameManager").GetComponent<PersistentData>().score.ToString();
    }

    public string getNextScene() { return nextSceneName; }
    public Vector3 getPlayerSpawnPos() { return playerSpawnPos; }

    // Update is called once per frame
    void Update()
    {
        
    }


}
