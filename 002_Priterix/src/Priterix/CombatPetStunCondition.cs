/*
 * Guards a transition and passes only for pets of type Stun. Together with the attack-time
 * condition, it decides whether Idle may enter the stun attack. Initialize caches the pet and must
 * run before any check.
 */
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetStunCondition : ZenraRen.ICondition
        {
            CombatPet pet_;

            public void Initialize(UnityEngine.Transform game_object_transform, ZenraRen.State source_state, ZenraRen.State target_state)
            {
                pet_ = game_object_transform.GetComponent<CombatPet>();
            }

            public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
            {
                if (pet_.pPetType == PetType.Stun)
                {
                    return true;
                }

                return false;
            }
        }
    }
}
