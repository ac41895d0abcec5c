using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rocks the ship by retargeting the hinge spring at random intervals.
/// </summary>
public class shipWaterEffect : MonoBehaviour
{
    private HingeJoint hinge;
    JointSpring spring;
    // Start is called before the first frame update
    void Start()
    {
        hinge = GetComponent<HingeJoint>();
        spring = hinge.spring;
        StartCoroutine(FakeWater());
        Debug.Log(spring);
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator FakeWater()
    {
        while (true)
        {
            spring.targetPosition = Random.Range(1f, 10f);
            // JointSpring is a struct, so the changed copy must be assigned back to the hinge to
            // take effect.
            hinge.spring = spring;
            // A new target between 1 and 10 is set every 3 to 6 seconds.
            yield return new WaitForSeconds(Random.Range(3f, 6f));
            Debug.Log(spring.targetPosition);
        }
    }
}
