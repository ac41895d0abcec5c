using UnityEngine;

/// <summary>
/// Spawns pickups where its object stands, at a fixed height of 7.
/// </summary>
public class DropLootHandler : MonoBehaviour
{
    [SerializeField] private GameObject[] lootToDropArray;
    private BasePickup lootInfo;
    private GameObject loot;
    [SerializeField] private GameObject genericDrop;
    [SerializeField] private GameObject stolenLootObject;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Drops a bag whose value replaces the prefab's own, keeping a thief's takings.
    /// </summary>
    public void dropStolenLoot(int value) {
        GameObject bagOfCoins = Instantiate(stolenLootObject, new Vector3(this.gameObject.transform.position.x, 7.0F, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
            bagOfCoins.GetComponent<BasePickup>().overrideValue(value);
    }

    /// <summary>
    /// Rolls one random prefab, then a percent check against that prefab's drop rate.
    /// </summary>
    public void dropLoot(GameObject owner) {
        loot = lootToDropArray[Random.Range(0, lootToDropArray.Length)];
        lootInfo = loot.GetComponent<BasePickup>();

        // The int overload excludes the max, so this gives 0 through 100.
        int randomNum = Random.Range(0, 101);

        Debug.Log("RInt " + randomNum.ToString() + " Drop Rate: " + lootInfo.getDropRate());

        // A drop rate of 100 fails only on a roll of 100; 0 never passes and falls to the generic
        // drop.
        if (randomNum < lootInfo.getDropRate() && lootInfo != null)
        {
           Instantiate(loot, new Vector3(this.gameObject.transform.position.x, 7.0F, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
        }
        else if (owner != null) {
   
            var dropToMove = Instantiate(genericDrop, new Vector3(this.gameObject.transform.position.x, 7.0F, this.gameObject.transform.position.z), this.gameObject.transform.rotation);
            // The generic drop is told to chase the player who made the kill.
            dropToMove.GetComponent<UnityStandardAssets.Characters.ThirdPerson.PlayerSeekingLootLogic>().SetTarget(owner.transform);
        }
    }
}
