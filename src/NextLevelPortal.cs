/*
 * The first player to touch the portal shows a clock and starts a countdown; when it reaches zero
 * every Player-tagged object is sent back to its spawn and the scene named by SceneInfo loads. The
 * portal is pinned at height 10 each frame.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class NextLevelPortal : MonoBehaviour
{
    private int playerNeededToLeave;
    private int playersWaitingToLeave;
    [SerializeField] private GameObject ClockCanvas;
    [SerializeField] TMP_Text countText;
    PlayerInputManager playerManager;
    private bool startedCountdown=false;
    private int countdownLength = 5;
    private SceneInfo m_sceneInfo;

    // Start is called before the first frame update
    void Start()
    {
        ClockCanvas.SetActive(false);
        playerManager = GameObject.Find("GameManager").GetComponent<PlayerInputManager>();
        m_sceneInfo = GameObject.Find("SceneManager").GetComponent<SceneInfo>();
        // Integer division, so 3 players give 1 and a single player gives 0.
        playerNeededToLeave = playerManager.playerCount / 2;

    }

    // Update is called once per frame
    void Update()
    {
        this.transform.position= new Vector3(this.transform.position.x, 10, this.transform.position.z);
    }

    private IEnumerator CountdownAndLoad()
	{
        while (true)
        {
            
            yield return new WaitForSeconds(1);
            // Starting from 5, the text shows 4, 3, 2, 1, 0 one second apart, so the load comes
            // five seconds after the trigger.
            countText.text = (--countdownLength).ToString();
        
            if (countdownLength == 0)
            {
                GameObject[] players = GameObject.FindGameObjectsWithTag("Player");

                for(int i=0; i<players.Length; i++)
				{
                    players[i].GetComponent<TopDownPlayerController>().ResetToSpawnPosition();
				}

                SceneManager.LoadScene(m_sceneInfo.getNextScene());
            }
        }

    }

	private void OnTriggerEnter(Collider other)
	{
		// startedCountdown stays true, so later entries, or the same player leaving and returning,
		// start no second coroutine.
		if (other.gameObject.CompareTag("Player")&&!startedCountdown)
		{

            ClockCanvas.SetActive(true);

            startedCountdown = true;

            StartCoroutine(CountdownAndLoad());
        }
    }

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
            playersWaitingToLeave--;
		}
	}
}
