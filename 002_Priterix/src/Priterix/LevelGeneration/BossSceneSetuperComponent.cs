/*
 * Starts and ends a boss level by posting Hermes messages instead of calling components directly.
 * Setup sends a load command to the "LevelDesigner" mailbox and then the boss prefab to
 * "BossLoader"; exit sends an exit command to both, in the same order. Each message is an object
 * array whose first slot is the command number, and receivers read the other slots by position, so
 * slot order here must match theirs. The two _EventHandler methods unpack loosely typed event
 * parameters into these typed calls.
 */
using UnityEngine;

using Valrarel.Messaging;
using Priterix.Morta;
using Priterix.GameManager;

namespace Priterix.LevelGeneration
{
	public class BossSceneSetuperComponent : MonoBehaviour
	{
		private void StartSetupingLevel(ScenePackage scene_package, SceneSetupDelegate on_scene_setup_done)
        {
		    // The active scene's additional prefab must be a BossLevelHandleAsset; any other type
		    // makes the as cast yield null before pBossPrefab is read below.
		    BossLevelHandleAsset boss_level_handle_asset = scene_package.pActivePlace.pActiveLevelScene.pSceneAdditionalPrefab as BossLevelHandleAsset;
		
		    // LevelDesigner's load branch reads slots 1 to 4 as ScenePackage, bool,
		    // LevelTraceHandle and SceneSetupDelegate, so their order and types must stay fixed.
		    object[] level_designer_message_params = new object[5]
                                                     {
                                                         0,                  // command
                                                         scene_package,      // scene_package 
                                                         false,              // notify_narration_manager
                                                         new LevelTraceHandle(), // trace_parameters_handle
                                                         on_scene_setup_done, // on_scene_setup_done
                                                    
                                                     };

            Hermes.sSingleton.DeliverMessage(new HermesMessage("LevelDesigner", level_designer_message_params));

            object[] boss_loader_params = new object[2]
                                          {         
                                              0,                                // command
                                              boss_level_handle_asset.pBossPrefab, // boss prefab
                                          };

            Hermes.sSingleton.DeliverMessage(new HermesMessage("BossLoader", boss_loader_params));
        }

        public void StartSetupingLevel_EventHandler(object sender, object parameter)
        {
            object[] parameter_array = (object[])parameter;
            // Slot 1 of the incoming array is skipped, and slots 0 and 2 are read with as casts,
            // so a slot of the wrong type arrives as null.
            StartSetupingLevel(parameter_array[0] as ScenePackage, parameter_array[2] as SceneSetupDelegate);
        }

        public void ExitLevel(SceneExitModeEnum exit_mode)
        {
            object[] level_designer_message_params = new object[2]
                                                     {         
                                                         1,        // command
                                                         exit_mode // exit mode
                                                     };

            Hermes.sSingleton.DeliverMessage(new HermesMessage("LevelDesigner", level_designer_message_params));


            object[] boss_loader_params = new object[1]
                                          {         
                                              1     // command
                                          };

            Hermes.sSingleton.DeliverMessage(new HermesMessage("BossLoader", boss_loader_params));
        }

        public void ExitLevel_EventHandler(object sender, object parameter)
        {
            // The parameter must be a boxed int; it is unboxed first and then converted to the
            // exit mode enum.
            ExitLevel((SceneExitModeEnum)((int)parameter));
        }
    }
}
