/*
 * Watches the ship boarding area for a thief enemy that has already stolen loot. When one enters,
 * it plays the stolen-loot sound, ends the game in defeat if the shared score is below zero, and
 * then removes the enemy. The score source and end-game logic are both taken from the GameManager
 * object in Start.
 */
using UnityEngine;

public class ShipBoardingScript : MonoBehaviour
{

    private GameObject Manager;
    //Scripts
    private EndGameScript EndGameScriptRef;
    private PersistentData PersistentDataRef;

    //Audio
    private AudioSource LootStolenAudio;
    // Start is called before the first frame update
    void Start()
    {
        Manager = GameObject.Find("GameManager");
        //Script Ref
        EndGameScriptRef = Manager.GetComponent<EndGameScript>();
        PersistentDataRef = Manager.GetComponent<PersistentData>();

        //Audio Ref
        LootStolenAudio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Enemy"))
        {
            EnemyAIController enemy = other.gameObject.GetComponent<EnemyAIController>();
            if (enemy.isThief && enemy.stoleLoot)
            {
                LootStolenAudio.Play();
                // A theft takes 100 from the score, so a thief that stole at score 50 leaves -50,
                // and its arrival here ends the game.
                if (PersistentDataRef.score < 0)
                {
                    EndGameScriptRef.EndGameWithDefeat();
                }
                other.gameObject.GetComponent<EnemyAIController>().HandleDeath();
            }
        }
    }
}
