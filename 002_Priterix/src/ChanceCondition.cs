/*
 * Lets a transition pass with the probability supplied by its source state, which must implement
 * IChanceBasedTransition or Initialize throws.
 */
using UnityEngine;
using ZenraRen;

public class ChanceCondition : ICondition
{
    private IChanceBasedTransition target;

    public void Initialize(Transform game_object_transform, State source_state, State target_state)
    {
            target = (IChanceBasedTransition)source_state;
    }

    public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
    {
        // Random.value is inclusive of 0 and 1, so a chance of 1 or more always passes.
        return Random.value <= target.ChanceToDoTransition;
    }
}
