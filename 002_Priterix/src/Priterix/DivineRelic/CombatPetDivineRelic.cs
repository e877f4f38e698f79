/*
 * Passive relic that summons a pooled combat pet one unit below the relic when taken, and a fresh
 * one at the start of every new level, each owned by the player. Nullify unregisters the level
 * hook and releases only the pet instance last stored in pet.
 */
using Valrarel.Handle;
using Valrarel.Pool;
using UnityEngine;
using Priterix.AI;
using Priterix.Player;

namespace Priterix.DivineRelic
{
    public class CombatPetDivineRelic : PassiveDivineRelicBase
    {
        [SerializeField]
        private PrefabHandle pet_prefab_handle_;

        private CombatPet pet;

        public override void Nullify()
        {
            pPlayer.RemoveOnNewLevelStartMethod(OnNewLevel);
            if (pet != null)
            {
                ObjectPool.sSingleton.ReleaseInstance(pet.gameObject);
            }
        }

        protected override void OnAchieved()
        {
            pPlayer.AddOnNewLevelStartMethod(OnNewLevel);
            
            pet = pet_prefab_handle_.AcquireInstance().GetComponent<CombatPet>();
            // Vector3.down puts the pet one world unit below the relic's position.
            pet.transform.position = transform.position + Vector3.down;

            pet.SetOwner(pPlayer);
        }

        private void OnNewLevel()
        {
            pet = pet_prefab_handle_.AcquireInstance().GetComponent<CombatPet>();
            pet.transform.position = transform.position + Vector3.down;

            pet.SetOwner(pPlayer);
        }
    }
}
