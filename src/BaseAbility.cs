/*
 * Base for abilities: holds inspector-set stats (sprite, cooldown, damage, healing, range) and a
 * stored activation time, with a virtual activateAbility that does nothing here, so subclasses
 * supply the effect.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class BaseAbility : MonoBehaviour
{
    [SerializeField] private Sprite abilitySprite;
    [SerializeField] private float abilityCooldown;
    [SerializeField] private bool isPassive;
    [SerializeField] private float damage;
    [SerializeField] private float healing;
    [SerializeField] private float range;
    [SerializeField] private GameObject abilityParticleSystem;
    private float timeAbilityWasActivated;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public float getDamage() { return damage; }
    public float getHealing() { return healing; }

    public float getCooldown() { return abilityCooldown; }
    public Sprite getAbilityImage() { return abilitySprite; }

    public virtual void activateAbility(Transform playerTransform) { }
    /// <summary>
    /// The activation time is only what callers store through setTimeAbilityWasActivated; it starts
    /// at 0 and nothing in this class sets it.
    /// </summary>
    public float getTimeAbilityWasActivated() { return timeAbilityWasActivated; }
    public void setTimeAbilityWasActivated(float time) { timeAbilityWasActivated = time; }
}
