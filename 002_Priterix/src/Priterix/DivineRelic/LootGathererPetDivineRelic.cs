/*
 * Passive relic that keeps its loot gatherer pet as an inactive child. Achieving detaches it to
 * the scene root, activates it and points it at the player; Nullify reverses each step.
 */
using UnityEngine;

namespace Priterix.DivineRelic
{
    public class LootGathererPetDivineRelic : PassiveDivineRelicBase
    {
        [SerializeField]
        private LootGathererPet petTransform;

        public override void Nullify()
        {
            petTransform.transform.SetParent(transform);
            petTransform.gameObject.SetActive(false);
            petTransform.SetOwner(null);
        }

        protected override void OnAchieved()
        {
            petTransform.transform.SetParent(null);
            petTransform.gameObject.SetActive(true);
            petTransform.SetOwner(pPlayer.gameObject.transform);
        }
    }
}
