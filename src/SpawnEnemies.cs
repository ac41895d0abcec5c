using UnityEngine;

/// <summary>
/// Brings the level's enemies and, once all are dead, opens the portal to the next scene or,
/// on the last level, wins the game.
/// </summary>
public class SpawnEnemies : MonoBehaviour
{
    [SerializeField] private GameObject[] enemyPrefabs;
    [SerializeField] private Vector3[] spawnPoints;
    [SerializeField] private int enemyCount;
    [SerializeField] private GameObject portalPrefab;
    private int deadCount;
    private Vector3 latestDeathPos;
    private bool levelCleared;

    // Start is called before the first frame update
    void Start()
    {
        // Prefabs and spawn points are taken in turn.
        for (int i = 0; i < enemyCount; i++)
        {
            Instantiate(enemyPrefabs[i % enemyPrefabs.Length], spawnPoints[i % spawnPoints.Length], Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!levelCleared && deadCount >= enemyCount)
        {
            levelCleared = true;
            if (GetComponent<SceneInfo>().getNextScene() != "")
            {
                Instantiate(portalPrefab, latestDeathPos, Quaternion.identity);
            }
            else
            {
                GameObject.Find("GameManager").GetComponent<EndGameScript>().EndGameWithVictory();
            }
        }
    }

    public void incrementDead()
    {
        deadCount++;
    }

    public void updateLatestDeathPos(Vector3 pos)
    {
        latestDeathPos = pos;
    }
}
