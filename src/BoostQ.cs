using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stack of pending boosts; the newest added is handed out first.
/// </summary>
public class BoostQ : MonoBehaviour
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

    private void addBoostToQ(BoostNode.PowerUpType boost)
    {
        BoostNode node = new BoostNode(boost);
        nodes.Add(node);
    }

    /// <summary>
    /// Takes from the end, so order is last in, first out; throws on an empty list.
    /// </summary>
    private BoostNode getNextBoost()
    {
        BoostNode node = nodes[nodes.Count - 1];
        nodes.RemoveAt(nodes.Count - 1);
        return node;
    }

    /// <summary>
    /// This nested type shadows the top-level BoostNode inside this class.
    /// </summary>
    private class BoostNode
    {
        public enum PowerUpType { Speed, Strength };
        private PowerUpType boost;

        public BoostNode(PowerUpType boost)
        {
            this.boost = boost;
        }
    }
}
