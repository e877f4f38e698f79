using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Valrarel.Tools;
using Priterix.Enemy;
using Valrarel.Data;
using Priterix.Utilities;

namespace Priterix.Tutorial
{
    /// <summary>
    /// A class that manages enemies during the tutorial.
    /// </summary>
    public class TutorialEnemySpawner : PrefabLoaderComponent {
        /// <summary>
        /// Number of enemies that can be left on the map before HFSM transition.
        /// </summary>
        [SerializeField]
        private int max_alive_count_for_objective_;

        /// <summary>
        /// Event to activate after killing needed enemies.
        /// </summary>
        [SerializeField]
        private TutorialHFSMProjectSettings_EventsEnum event_;

        /// <summary>
        /// Animator of the corruption closed block
        /// </summary>
        [SerializeField]
        private Animator corruption_block_animator_;

        /// <summary>
        /// Material blink effect fow when the player kills too many enemies
        /// </summary>
        [SerializeField]
        private PrefabHandle blink_effect_;

        /// <summary>
        /// The amount the corruption block should be scaled down from an enemy dying
        /// </summary>
        private float corruption_block_scale_value_;

        /// <summary>
        /// Material property setter on corruption block
        /// </summary>
        private MaterialPropertyBlockSetterComponent corruption_block_material_setter_;

        /// <summary>
        /// List of enemies spawned.
        /// </summary>
        private List<EnemyBase> enemies_;

        /// <summary>
        /// Load enemies asset.
        /// </summary>
        public override void LoadPrefabs(List<IdentifiableAsset> game_objects_instantiator)
        {
            enemies_ = new List<EnemyBase>();
            for (int i = 0; i < game_objects_instantiator.Count; i++)
            {
                prefab_number_ = i;
                var enemy = LoadPrefab(game_objects_instantiator[i]).GetComponent<EnemyBase>();
                enemy.OnEnteredDieState += TutorialEnemySpawner_OnEnteredDieState;
                enemies_.Add(enemy);
            }
            corruption_block_scale_value_ = (corruption_block_animator_.transform.localScale.x - 0.5f) / game_objects_instantiator.Count;
            corruption_block_material_setter_ = corruption_block_animator_.GetComponent<MaterialPropertyBlockSetterComponent>();
        }

        /// <summary>
        /// Event handler for On Die state from enemy.
        /// </summary>
        private void TutorialEnemySpawner_OnEnteredDieState(EnemyBase enemy)
        {
            enemy.OnEnteredDieState -= TutorialEnemySpawner_OnEnteredDieState;
            enemies_.Remove(enemy);
            if(enemies_.Count == max_alive_count_for_objective_)
            {
                TutorialManager.sSingleton.pHFSM.PushEvent((int)event_, this);
            }
            else if(enemies_.Count > max_alive_count_for_objective_)
            {
                PriterixUtility.Blink(blink_effect_, corruption_block_material_setter_);
                corruption_block_animator_.transform.localScale = new Vector3(corruption_block_animator_.transform.localScale.x - corruption_block_scale_value_, 1, 1);
            }
        }

        /// <summary>
        /// Unsubscribe.
        /// </summary>
        private void OnDestroy()
        {
            if(enemies_ != null)
            {
                for (int i = 0; i < enemies_.Count; i++)
                {
                    enemies_[i].OnEnteredDieState -= TutorialEnemySpawner_OnEnteredDieState;
                }
            }
        }

        /// <summary>
        /// Event handler for the end of the disappear animation.
        /// </summary>
        private void DisapearAnimationEndEvent(object sender, object parameter)
        {
        }
    }
}
