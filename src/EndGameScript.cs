using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Decides and shows the end of a run, then returns to the main menu.
/// </summary>
public class EndGameScript : MonoBehaviour
{
    private GameObject AllPlayers;

    [SerializeField] private GameObject GameOverCanvas;
    // Start is called before the first frame update
    void Start()
    {
        // Expects an object named PlayersObj in the scene when Start runs.
        AllPlayers = GameObject.Find("PlayersObj");

 
    }
    

    /// <summary>
    /// Ends the game only when no player under PlayersObj is alive.
    /// </summary>
    public void shouldGameEnd() {
        TopDownPlayerController[] arrPlayerInfo = AllPlayers.GetComponentsInChildren<TopDownPlayerController>();

        //if there is a player alive then the game should not end
        foreach (TopDownPlayerController playerInfo in arrPlayerInfo)
        {
            if (playerInfo.getIsAlive())
            {
                return;
            }
        }

        //No player is alive, the game should end
        if (GetComponent<PersistentData>().score < 250)
        {
            //Since everyone is dead and the user didnt meet the min requirement, they loss
            EndGameWithDefeat();
            Debug.Log("The Game will End Shortly");
        }

        return;
    }

    public void EndGameWithVictory() {
        // The canvas prefab must hold a TMP_Text in its children.
        var victoryObj = Instantiate(GameOverCanvas);

        TMP_Text victoryText = victoryObj.GetComponentInChildren<TMP_Text>();
    
        victoryText.text = "VICTORY!\n SCORE:" + GetComponent<PersistentData>().score; 
        victoryText.color = Color.green;

        StartCoroutine(ReturnToMainMenuCntDwn());
    }

    public void EndGameWithDefeat() {
        var defeatObj = Instantiate(GameOverCanvas);

        TMP_Text defeatText = defeatObj.GetComponentInChildren<TMP_Text>();
        Debug.Log("GOText " + defeatText.text);
        defeatText.SetText("DEFEAT!\n ALL TREASURE LOST");
        defeatText.color = Color.red;

        StartCoroutine(ReturnToMainMenuCntDwn());
    }

    /// <summary>
    /// Waits five one-second steps, about five seconds in game time.
    /// </summary>
    private IEnumerator ReturnToMainMenuCntDwn()
	{
        for (int delay=5; delay > 0 ; delay--)
		{
            yield return new WaitForSeconds(1);
       
		}

        // These objects are kept across loads, so they are destroyed first or the menu would
        // inherit them.
        Destroy(GameObject.Find("GameManager")); Destroy(GameObject.Find("PlayersObj"));

        SceneManager.LoadScene("MainMenu");

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
