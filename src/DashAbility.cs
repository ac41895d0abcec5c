using UnityEngine;

/// <summary>
/// Dash ability whose activation only logs its cooldown.
/// </summary>
public class DashAbility : BaseAbility
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activateAbility(Transform playerTransform) {
        Debug.Log("poly" + getCooldown());

    }
}
