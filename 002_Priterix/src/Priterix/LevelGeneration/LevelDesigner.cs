/*
 * Loads and unloads a generated level on request through the Hermes mailbox "LevelDesigner", which
 * it registers in Start. A load message clones the serialized design parameters, attaches the
 * completion callback and failure handler to the clone, optionally notifies the narration manager,
 * and passes the clone to Matrix.CreateMatrix together with the generators and loaders found among
 * its children. An exit message runs the unload steps in a fixed order and then unregisters the
 * mailbox.
 */
using UnityEngine;

using Valrarel;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.GameManager;
using Priterix.Narrative;
using Valrarel.Messaging;

namespace Priterix.LevelGeneration
{
    [LightComponent]
	public class LevelDesigner : MonoBehaviour, IHermesMessageReciever
	{
		private GameManagerComponent game_state_manager_component_;
		
        [SerializeField]
        private LevelDesignParameters level_design_parameters_;

        [ValrarelEvent(typeof(LevelDesigner), "sender", typeof(LevelDesignParameters), "parameters", typeof(LevelTraceHandle), "trace_handle")]
        [SerializeField]
        private ValrarelEvent on_failed_;
	
		public LevelDesigner()
		{
			
		}

        public LevelDesignParameters pLevelDesignParameters { get { return level_design_parameters_; } }

		private void Start()
		{
			// This is cached before the mailbox is registered, so every message-driven path sees
			// it set; GenerateMatrix called before Start would read it as null.
			game_state_manager_component_ = GameManagerComponent.sSingleton;

            Hermes.sSingleton.RegisterMessageBox("LevelDesigner", this);
		}

        public void GenerateMatrix(LevelDesignParameters level_design_parameters, LevelTraceHandle trace_handle)
        {    
            Matrix.CreateMatrix(level_design_parameters,
                                trace_handle,
                                game_state_manager_component_.pPlayersDescription,
                                GetComponentsInChildren<MatrixPassDataGeneratorBase>(),
                                GetComponentsInChildren<MatrixPassDataLoaderBase>());
        }

        private void LoadNewLevel(ScenePackage level_package, bool notify_narration_manager, LevelTraceHandle trace_parameters, SceneSetupDelegate on_scene_setup_done)
        {
            LevelDesignParameters clone = level_design_parameters_.Clone();
            
            // The callback may be null; the wrapper checks it each time the matrix is generated.
            clone.OnMatrixGenerated += () => { if (on_scene_setup_done != null) on_scene_setup_done(); };
            clone.OnFailed += Level_design_parameters_clone_OnFailed;

            if (notify_narration_manager)
            {
                NarrationManagerComponent.sSingleton.CreatingMatrix(clone, level_package, this);
            }

            GenerateMatrix(clone, trace_parameters);
        }

        private void Level_design_parameters_clone_OnFailed(LevelDesignParameters level_design_parameters, LevelTraceHandle trace_handle)
        {
            // Re-raises the failure as the serialized event, with this designer as sender, passing
            // on the failing parameters and trace handle.
            on_failed_.InvokeEvent(this, this, level_design_parameters, trace_handle);
        }

        public void HermesMessageRecieved(HermesMessage message)
        {
            // Slot 0 holds the command. The direct casts throw InvalidCastException if a slot
            // holds another type, and an unknown command falls through the switch with no effect.
            object[] parameters = (object[])message.pContents;
            int command = (int)parameters[0];

            switch (command)
            {
                case ConstValues.Messaging.LevelDesigner.kLoadNewMatrix:
                    ScenePackage level_package = (ScenePackage)parameters[1];
                    bool notify_narration_manager = (bool)parameters[2];
                    LevelTraceHandle trace_parameters = (LevelTraceHandle)parameters[3];
                    SceneSetupDelegate on_scene_setup_done = (SceneSetupDelegate)parameters[4];

                    LoadNewLevel(level_package, notify_narration_manager, trace_parameters, on_scene_setup_done);

                break;
                case ConstValues.Messaging.LevelDesigner.kExitLevel:
                    SceneExitModeEnum exit_mode = (SceneExitModeEnum)((int)parameters[1]);

                    ExitLevel(exit_mode);

                break;
            }
        }

		private void ExitLevel(SceneExitModeEnum exit_mode)
        {
			// The narration manager is told to unload only in GameMode; the loaders, the matrix
			// and the mailbox are handled in every mode.
			if (game_state_manager_component_.pMode == Priterix.GameManager.GameModeEnum.GameMode)
			{
				NarrationManagerComponent.sSingleton.UnloadingLevels(exit_mode);
			}

            MatrixPassDataLoaderBase[] loaders = GetComponentsInChildren<MatrixPassDataLoaderBase>();
            for (int i = 0; i < loaders.Length; i++)
            {
                loaders[i].UnloadData(exit_mode);
            }

            Matrix.sSinglton.Unloading(false, true);

            // Registration happens only in Start, so once this runs no further message reaches
            // this component.
            Hermes.sSingleton.UnRegisterMessageBox("LevelDesigner", this);
        }
	}
}
