/*
 * Transition guard that passes only when the CombatPet on the machine's object is of type Range;
 * Initialize must run first, because CheckCondition reads the pet it caches.
 */
using ZenraRen;
using Priterix.DivineRelic;
using UnityEngine;

public class CombatPetRangeCondition : ICondition
{

    private CombatPet pet_;

    public void Initialize(Transform game_object_transform, State source_state, State target_state)
    {
        pet_ = game_object_transform.GetComponent<CombatPet>();
    }

    public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
    {
        if (pet_.pPetType == PetType.Range)
        {
            return true;
        }
        return false;
    }

}
