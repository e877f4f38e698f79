/*
 * Holds the loot gatherer pet's owner, loot target and distances, and answers the distance
 * questions its HFSM states ask: whether loot is seen, whether the loot or owner is reached, and
 * whether the owner is far.
 */
using UnityEngine;
using Priterix.Loot;

namespace Priterix.DivineRelic
{
    public class LootGathererPet : MonoBehaviour
    {
        private Transform owner; // 宠物主人
        private GameObject lootTarget; // 宠物收集资源的目标
        public float lootSenseRange = 10f; // 侦测范围
        public float lootReachThreshold = 0.5f; // 判定为有能力吃资源的距离
        public float moveSpeed = 5f; // 追击速度

        void Start()
        {
            
        }

        void Update()
        {
            
       
        }

        public void SetOwner(Transform t)
        {
            owner = t;
        }

        public void SetLootTarget(GameObject target)
        {
            lootTarget = target;
        }

        // 返回要追逐的目标
        public Transform GetPlayerTarget()
        {
            return owner;
        }

        public GameObject GetLootTarget()
        {
            return lootTarget;
        }

        // 寻找目标
        public bool IsLootSeen()
        {
            bool found = false;
            GameObject closest = null;
            float minDist = float.MaxValue;
            // Scans colliders within lootSenseRange and keeps the nearest one carrying
            // ResourceComponent; hits at 3 and 7 units pick the one at 3.
            Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, lootSenseRange);
            foreach (var hit in hits)
            {
                if (hit.GetComponent<ResourceComponent>() == null) continue;
                float dist = (hit.transform.position - transform.position).magnitude;
                if (dist < minDist)
                {
                    closest = hit.gameObject;
                    minDist = dist;
                    found = true;
                }
            }
            // When nothing is found, it returns false if there is no target or the target is
            // reached; otherwise it returns true and keeps the previous target.
            if (found)
            {
                SetLootTarget(closest);
                return true;
            } else if (IsLootReached())
            {
                return false;
            }

            return true;
        }

        public bool IsLootReached()
        {
            // A missing target counts as reached, so Follow Loot goes back to Idle.
            if (null == lootTarget)
            {
                return true;
            }

            return IsTargetReached(lootTarget.transform, lootReachThreshold);
        }

        public bool IsPlayerFar()
        {
            // The extra unit leaves a gap: with playerDistance 2, the owner is far beyond 3 and
            // reached within 2.
            return !IsTargetReached(owner, playerDistance+1);
        }

        public bool IsPlayerReached()
        {
            return IsTargetReached(owner, playerDistance);
        }

        bool IsTargetReached(Transform target, float threshold)
        {
            // Inclusive and measured in 3D, so a z offset also counts.
            if ((target.position - transform.position).magnitude <= threshold)
            {
                return true;
            }
            return false;
        }

        public float playerDistance = 2f;
        public bool CanSeeTarget(Transform target)
        {
            return true;
        }
    }
}
