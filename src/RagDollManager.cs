using UnityEngine;

/// <summary>
/// Ragdoll that reports an enemy death and removes itself after ten seconds.
/// </summary>
public class RagDollManager : MonoBehaviour
{

    private float spawnedTime;
    private SpawnEnemies SpawnEnemiesComp;

    // Start is called before the first frame update
    void Start()
    {
        SpawnEnemiesComp = GameObject.Find("SceneManager").GetComponent<SpawnEnemies>();
        // Needs an object named SceneManager with SpawnEnemies in the scene.
        SpawnEnemiesComp.incrementDead();
        SpawnEnemiesComp.updateLatestDeathPos(transform.position);
        spawnedTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {

        if (Time.time > spawnedTime + 10)
        {
            Destroy(this.gameObject);
        }
    }
}
