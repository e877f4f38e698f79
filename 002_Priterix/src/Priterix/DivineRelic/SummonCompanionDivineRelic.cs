/*
 * Usable relic whose achieve and use hooks are all empty, so picking it up or using it adds
 * nothing of its own.
 */
using UnityEngine;
using Priterix.AI;
using Priterix.Player;

namespace Priterix.DivineRelic
{
    public class SummonCompanionDivineRelic : UsableDivineRelicBase
    {
        protected override void OnAchieved()
        {
        }

        protected override void UseActionStart()
        {
        }

        protected override void UseActionUpdate()
        {
        }

        protected override void UseActionEnd()
        {
        }
    }
}
