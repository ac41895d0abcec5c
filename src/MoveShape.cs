/*
 * Moves this object back and forth along x between two fixed points at the same height and depth,
 * easing toward each end.
 */
using UnityEngine;

public class MoveShape : MonoBehaviour
{


    Vector3 startPos = new Vector3(-13.62313F, 3.4F, 10.724848F);
    Vector3 endPos= new Vector3(-6.9F, 3.4F, 10.724848F);
    bool flip = true;
    // Start is called before the first frame update
    void Start()
    {
        this.transform.position = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        if(flip){
            if (this.transform.position.x + .5 < endPos.x)
            {
                // Lerp by a fraction of the remaining gap slows near the end and never quite
                // reaches it, so the half-unit margin is what lets the direction flip.
                this.transform.position = Vector3.Lerp(this.transform.position, endPos, Time.deltaTime / 10);
            }
            else
            {
                flip = false;
            }
        }
        else {
            if (this.transform.position.x - .5 > startPos.x)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, startPos, Time.deltaTime / 10);
            }
            else
            {
                flip = true;
            }
        }
    }
}
