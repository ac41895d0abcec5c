using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// Moves the generic drop to its target, the player who made the kill, who then collects it.
    /// </summary>
    public class PlayerSeekingLootLogic : MonoBehaviour
    {
        [SerializeField] private float speed = 10;
        private Transform target;

        public void SetTarget(Transform target)
        {
            this.target = target;
        }

        // Update is called once per frame
        void Update()
        {
            if (target != null)
            {
                transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            }
        }
    }
}
