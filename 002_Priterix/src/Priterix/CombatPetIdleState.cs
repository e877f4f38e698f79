/*
 * Idle state that caches the pet once and plays the stand animation on every entry. The machine
 * uses it as Idle 112 inside In Reach, where guarded transitions move it into an attack.
 */
using Valrarel;
using UnityEngine;

namespace Priterix
{
    namespace DivineRelic
    {
        public class CombatPetIdleState : ZenraRen.State
        {
            protected CombatPet pet_;


            public override void InitializeState()
            {
                pet_ = pGameObjectTransform.GetComponent<CombatPet>();
                
                base.InitializeState();
            }
            protected override void Enter(int event_code, object sender, params object[] event_parameters)
            {
                pet_.pAnimator.Play("Stand");
            }
        }
    }
}
