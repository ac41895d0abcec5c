/*
 * Handles players joining through the PlayerInputManager on the GameManager: in the Lobby each new
 * player gets the LobbyActions map, while elsewhere it gets the Player map and either uses a free
 * spawn, pays respawnCost from the shared score, or is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Users;
using UnityEngine.InputSystem.Utilities;
using UnityEngine.SceneManagement;
public class PlayerJoinManager : MonoBehaviour
{
   
    HashSet<InputDevice> deviceIDs;
    int userID;
    PlayerInputManager PlayerInputManagerInstance;
    PersistentData gameData;
    [SerializeField] private int respawnCost=500;

    public int FreeSpawnCnt { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("JoinMng");
        gameData = GetComponent<PersistentData>();
        PlayerInputManagerInstance = GetComponent<PlayerInputManager>();

        if (SceneManager.GetActiveScene().name != "Lobby")
        {
            // In a game scene the free spawns equal the player count stored in PersistentData; in
            // the Lobby they stay at 0.
            FreeSpawnCnt = gameData.maxPlayers;
            Debug.Log("Awake" + gameData.maxPlayers);
        }
   
    }

    public void newSceneSetup(int max)
    {
        gameData = GetComponent<PersistentData>();
        // Resets free spawns for a new scene from PersistentData.maxPlayers, not from the max
        // argument.
        FreeSpawnCnt = gameData.maxPlayers;
    }


    // Update is called once per frame
    void Update()
    {

    }


    private void ChangedActiveScene(Scene current, Scene next)
    {
        string currentName = current.name;
        if (currentName == null)
        {
            currentName = "Replaced";
        }

        Debug.Log("Scenes: " + currentName + ", " + next.name);
    }


    private void OnPlayerJoined()
    {
        Scene curScene = SceneManager.GetActiveScene();
        ReadOnlyArray<PlayerInput> PlayerObj;

        if (curScene.name == "Lobby")
        { 
             PlayerObj = PlayerInput.all;
             // The newest PlayerInput is taken to be the last in PlayerInput.all, the one that
             // just joined.
             PlayerObj[PlayerInput.all.Count-1].SwitchCurrentActionMap("LobbyActions");
            
        }
        else
        {
            PlayerObj = PlayerInput.all;
            PlayerObj[PlayerInput.all.Count - 1].SwitchCurrentActionMap("Player");
            
            if (FreeSpawnCnt == 0)
            {
                // With respawnCost 500, a score of 600 drops to 100 and the player stays, while a
                // score of 499 removes them.
                if (gameData.score >= respawnCost)
                {
                    gameData.scoreIncrement(-respawnCost);
                }
                else {
                    // Destroys the refused player's whole GameObject.
                    Destroy(PlayerObj[PlayerInput.all.Count - 1].gameObject);
                }
            }
            else {

                Debug.Log("Free count " + --FreeSpawnCnt);
            }
           
        
        }
    }
}
