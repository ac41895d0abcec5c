using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of pending boosts; the newest added is handed out first.
/// </summary>
public class boostQue : MonoBehaviour
{
    private List<BoostNode> nodes;

    // Start is called before the first frame update
    void Start()
    {
        // The list exists only after Start, so adding or taking before then throws.
        nodes = new List<BoostNode>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void addBoostToQ(PowerUpType boost)
    {
        BoostNode node = new BoostNode(boost);
        nodes.Add(node);
    }

    /// <summary>
    /// Takes from the end, so order is last in, first out; an empty list gives None.
    /// </summary>
    public PowerUpType getNextBoost()
    {
        PowerUpType boost = peakBoost();
        if (nodes.Count > 0)
        {
            nodes.RemoveAt(nodes.Count - 1);
        }
        return boost;
    }

    /// <summary>
    /// The boost getNextBoost would hand out, left in the list.
    /// </summary>
    public PowerUpType peakBoost()
    {
        return nodes.Count == 0 ? PowerUpType.None : nodes[nodes.Count - 1].boost;
    }

    /// <summary>
    /// This nested type shadows the top-level BoostNode inside this class.
    /// </summary>
    private class BoostNode
    {
        public PowerUpType boost;

        public BoostNode(PowerUpType boost)
        {
            this.boost = boost;
        }
    }
}
