/*
 * One GameManager copy survives scene loads as a singleton and holds the running score, shown in
 * its score text, plus the player count, and builds or removes PIP objects under itself.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class PersistentData : MonoBehaviour
{
    public static PersistentData Instance;
    public int score=0;

    public int maxPlayers = 0;

    [SerializeField] private TextMeshProUGUI scoreText;
   
    [SerializeField] private TextMeshProUGUI coinCountText;
    [SerializeField] private GameObject PIPPrefab;

    private GameObject tempPIP;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void scoreIncrement(int val) {
        score += val;
        scoreText.text = "Score: " + score;
    }

    public void updateMaxPlayers(int count) {
        maxPlayers = count;
    }

    public void RemovePIP(TopDownPlayerController player) {

        // Takes the first PIP component found under the player and destroys its whole GameObject.
        Destroy(player.GetComponentInChildren<PIP>().gameObject);
    }
    public GameObject CreatePIP(Vector3 PIP_POS)
	{
        tempPIP = GameObject.Instantiate(PIPPrefab);
        tempPIP.transform.SetParent(this.transform);

        tempPIP.GetComponent<RectTransform>().position = PIP_POS;

        tempPIP.GetComponent<RectTransform>().localScale = new Vector3(100, 100, 0);

        return tempPIP;
	}
    // Update is called once per frame
    void Update()
    {
      
    }

    private void Awake()
    {
        // A later copy, such as one in a reloaded scene, destroys itself so that Instance and the
        // score stay with the first.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
}
