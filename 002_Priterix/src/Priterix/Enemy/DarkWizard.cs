/*
 * Holds the dark wizard's own data and hooks beyond the shared enemy base: it spawns ground
 * corruption from a prefab handle, turns animation-end and cancel signals into ANIMATION_COMPLETE
 * events on the wizard's HFSM, and tracks whether the wizard belongs to a summoning ritual. The
 * ritual flag set by SetRitualEnemy is read by the ritual check state, which sends the wizard into
 * its ritual state. CancelSummoning and the release handler clear the flag again.
 */
using UnityEngine;

namespace Priterix.Enemy
{
    public class DarkWizard : EnemyBase
    {
        [SerializeField]
        private Valrarel.Handle.PrefabHandle ground_corruption_spawning_prefab_;

        private bool isForRitual_ = false;

        private InRunMinorEvents.SummoningRitual ritual_;

        public Valrarel.Handle.PrefabHandle pGroundCorruptionSpawningPrefab
        {
            get
            {
                return ground_corruption_spawning_prefab_;
            }
        }

        public bool pIsforRitual
        {
            get
            {
                return isForRitual_;
            }
        }

        public void SpawnGroundCorruption(Vector3 position)
        {
            // The instance is placed before AttackStart, so the corruption starts at its final
            // spot and gets this wizard as its caster.
            GameObject corruption = ground_corruption_spawning_prefab_.AcquireInstance(false);
            corruption.transform.position = position;

            DarkWizardGroundCorruption ground_corruption_component =
                corruption.GetComponent<DarkWizardGroundCorruption>();

            ground_corruption_component.AttackStart(this);
        }

        public void CorruptionAnimationEnd()
        {
            pHFSM.PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, this, null);
        }

        protected override void EnemyOnBecameVisible()
        {
            base.EnemyOnBecameVisible();
        }

        protected override void EnemyOnBecameInvisible()
        {
            base.EnemyOnBecameInvisible();
        }

        public void SetRitualEnemy(InRunMinorEvents.SummoningRitual ritual, bool flipSide)
        {
            isForRitual_ = true;
            ritual_ = ritual;

            if(flipSide == true)
            {
                this.pFaceDirectionComponent.SetDirection(Vector2.left);

            }
            else
            {
                this.pFaceDirectionComponent.SetDirection(Vector2.right);
            }
        }

        public void CancelSummoning()
        {
            isForRitual_ = false;

            // The event is pushed while ritual_ still holds the ritual; clearing it afterwards
            // makes any later SummonerCanceled call do nothing.
            pHFSM.PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE, this, null);

            ritual_ = null;
        }

        public void SummonerCanceled()
        {
            // No-op when the wizard was never put in a ritual or the summoning was already
            // cancelled.
            if(ritual_ != null)
            {
                ritual_.SummonerCancel(this);
            }
        }

        public void EventHandler_OnRelease(object sender, object parameter)
        {
            isForRitual_ = false;
            ritual_ = null;


            // The flag is cleared first, so a reused wizard starts outside any ritual.
            pFMODEventHandler.FMODEvent_DarkWizard_AttackStop();
        }

        private void OnAcquired_EventHandler(object sender, object parameter)
        {
            // Without the symbol the animator is left as it was.
            if(pBehaviourSymbols.CheckSymbol(EnemyBehaviourSymbolEnum.SkipEmptyAnimationState))
            {
                pAnimator.Play(EnemyAnimationStates.sStand);
            }
        }
    }
}
