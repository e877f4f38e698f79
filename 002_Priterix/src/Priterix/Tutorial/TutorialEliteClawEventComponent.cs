/*
 * Spawns a champion dark claw for a tutorial fight and frees it to act when a cutscene ends.
 * Initialization acquires the claw, parents it to its spawn point, makes it a champion and gives
 * it the StayInStand symbol. Cutscene_loader__OnFinished removes that symbol after
 * cutscene_loader_ finishes. The claw's death pushes an event through tutorial_sign_component_ to
 * the tutorial state machine.
 */
using Priterix.Narrative;
using Priterix.Utilities;
using Priterix.UI;
using Priterix.Enemy;
using Valrarel.Handle;
using Valrarel.Spawn;
using Priterix.LevelGeneration.Smith;

namespace Priterix.Tutorial
{
    public class TutorialEliteClawEventComponent : UnityEngine.MonoBehaviour
    {
        [UnityEngine.SerializeField] private PrefabHandle dark_claw_handle_ = null;
        [UnityEngine.SerializeField] private UnityEngine.Transform dark_calw_position_ = null;
        [UnityEngine.SerializeField] private SequenceLoaderComponent cutscene_loader_ = null;
        [UnityEngine.SerializeField] private TutorialSignComponent tutorial_sign_component_ = null;
        // Data
        private EnemyBase dark_claw_ = null;

        #region EventHanlders
        public void Initilization(System.Object sender, System.Object parameter)
        {
            Initilize();
        }
        #endregion EventHanlders

        #region Functions
        void Initilize()
        {
            var temp_go = dark_claw_handle_.AcquireInstance();
            temp_go.transform.position = dark_calw_position_.position;
            temp_go.transform.SetParent(dark_calw_position_.transform);
            dark_claw_ = temp_go.GetComponent<EnemyBase>();

            EnemySpawnAreaComponent.MakeEnemyChampion(dark_claw_);

            // StayInStand is added after the champion upgrade and holds until the cutscene ends;
            // removing each handler before adding it keeps repeated initialization from doubling
            // them.
            dark_claw_.pBehaviourSymbols.AddSymbol(EnemyBehaviourSymbolEnum.StayInStand);
            dark_claw_.OnEnteredDieState -= Dark_claw__OnEnteredDieState;
            dark_claw_.OnEnteredDieState += Dark_claw__OnEnteredDieState;
            cutscene_loader_.OnFinished -= Cutscene_loader__OnFinished;
            cutscene_loader_.OnFinished += Cutscene_loader__OnFinished;
        }

        void Cutscene_loader__OnFinished(SequenceComponent sequence_component)
        {
            dark_claw_.pBehaviourSymbols.RemoveSymbol(EnemyBehaviourSymbolEnum.StayInStand);
            cutscene_loader_.OnFinished -= Cutscene_loader__OnFinished;
        }

        void Dark_claw__OnEnteredDieState(EnemyBase enemy)
        {
            // The handler detaches itself after pushing, so the event is pushed only once per
            // subscription.
            tutorial_sign_component_.PushEventToTutorialHFSM(this, null);
            dark_claw_.OnEnteredDieState -= Dark_claw__OnEnteredDieState;
        }

        #endregion Functions

        #region Unity Functions
        public void OnDrawGizmos()
        {
            UnityEngine.Gizmos.DrawWireSphere(dark_calw_position_.position, 0.5f);
        }
        #endregion Unity Functions
    }
}
