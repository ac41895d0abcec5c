/*
 * Lets a thief enemy take loot from the treasure pile once. It plays a sound, deducts 100 from the
 * shared score and tints the thief. It then sends the thief to a random Waypoint for six seconds
 * before redirecting it to the ShipBoardingArea, where the boarding trigger handles its escape.
 * The waypoints and ship transform are looked up once in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasurePileScript : MonoBehaviour
{

    private PersistentData gameData;
    [SerializeField] private Material goldMat;
    AudioSource StolenCoins;

    private GameObject[] Waypoints;
    private Transform shipTransform;
    // Start is called before the first frame update
    void Start()
    {
        gameData = GameObject.Find("GameManager").GetComponent<PersistentData>();
        StolenCoins = GetComponent<AudioSource>();

        Waypoints = GameObject.FindGameObjectsWithTag("Waypoint");
        shipTransform = GameObject.Find("ShipBoardingArea").transform;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator AlternateWaypoint(EnemyAIController enemyAIControllerRef)
    {
        // Integer Random.Range excludes its upper bound, so with four waypoints it picks an index
        // from 0 to 3.
        Transform randomPoint = Waypoints[Random.Range(0, Waypoints.Length)].transform;

        Debug.Log("Random Way = " +randomPoint);
        enemyAIControllerRef.SetTarget(randomPoint);
        enemyAIControllerRef.overrideAgentDestination(randomPoint);
        // Marking the theft here both blocks a second theft at the pile and lets the ship boarding
        // trigger act on this thief.
        enemyAIControllerRef.stoleLoot = true;
        yield return new WaitForSeconds(6);

        // After the six-second detour, both the target and the agent destination are switched to
        // the ship.
        enemyAIControllerRef.SetTarget(shipTransform);
        enemyAIControllerRef.overrideAgentDestination(shipTransform);
        Debug.Log("Random Way = 2Ship");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {

            EnemyAIController script = other.gameObject.GetComponent<EnemyAIController>();

            // A thief steals once, and only while score is zero or more, so score can fall to about
            // -100 at most from one theft.
            if (script.isThief && !script.stoleLoot && gameData.score >= 0)
            {
                StolenCoins.Play();
                gameData.scoreIncrement(-100);
                StartCoroutine(AlternateWaypoint(script));
                other.gameObject.GetComponentInChildren<SkinnedMeshRenderer>().material.color = new Color32(255, 219, 179, 0);
                if (gameData.score <= 0)
                {
                    Debug.Log("Game over if enemy reaches other dest");
                }
            }
        }
    }
}
