/*
 * Drives the Animator's Forward parameter from move and look input, and has two private methods
 * that switch the child PlayerMelee's melee state on or off.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.AI;

public class AnimationScript : MonoBehaviour
{
    private float m_TurnAmount;
    private float m_ForwardAmount;
    private Animator m_Animator;
    public void UpdateAnimator(Vector2 move, Vector2 look, Vector3 moveWithKey)
    {
        // update the animator parameters
        m_TurnAmount = look.magnitude; 

        // The componentwise product's x is negative when key movement and look point opposite ways
        // on x, e.g. moveWithKey.x = 1 and look.x = -0.5 give -0.5, so a fixed backward value is
        // used.
        if (((Vector2)moveWithKey * look).x < 0)
        {
            m_ForwardAmount = -0.61f;
        }
        else
        {
            m_ForwardAmount = move.magnitude;
        }
        m_Animator.SetFloat("Forward", m_ForwardAmount, 0.1f, Time.deltaTime);

        Debug.Log("FWAmnt: " + ((Vector2)moveWithKey * look).ToString());
    }



    // Start is called before the first frame update
    void Start()
    {
        m_Animator = GetComponent<Animator>();


    }

    private void ActivateSword()
    {
        GetComponentInChildren<PlayerMelee>().setMeleeState(true);
        Debug.Log("SwordOn " + GetComponentInChildren<PlayerMelee>());
    }

    private void DeActivateSword()
    {
        GetComponentInChildren<PlayerMelee>().setMeleeState(false);
        Debug.Log("SwordOff");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
