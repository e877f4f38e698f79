/*
 * Specializes the behaviour symbol manager for status effect symbols and adds no members.
 */
using UnityEngine;

namespace Priterix
{
    public class StatusEffectSymbolManager : Valrarel.BehaviourSymbolManager<StatusEffectSymbolEnum>
    {

    }
}
