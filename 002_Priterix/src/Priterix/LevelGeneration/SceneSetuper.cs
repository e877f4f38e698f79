/*
 * Handles "LevelGenerator" messages from Start on. Code 2 carries a ScenePackage, an optional
 * SceneData and a completion delegate. It acquires the scene's additional prefab, if one is set,
 * and raises the setup-starting event. Code 1 carries an exit mode, raises the exiting event and
 * then unregisters, so later messages are no longer received.
 */
using UnityEngine;
using Valrarel.Messaging;
using Valrarel.Events;
using Valrarel.Data;
using Valrarel.Handle;

namespace Priterix.LevelGeneration
{
	/// <summary>
	/// This component is respoinsible for ending the current scene and preparing for the new one
	/// </summary>
	public class SceneSetuper : MonoBehaviour, IHermesMessageReciever
	{
		[SerializeField]
		[ValrarelEvent(typeof(SceneSetuper), "sender", typeof(object[]), "parameters")]
		ValrarelEvent on_scene_setup_starting_;
		[SerializeField]
		[ValrarelEvent(typeof(SceneSetuper), "sender", typeof(SceneExitModeEnum), "exit_mode")]
		ValrarelEvent on_scene_exiting_;

		void Start()
		{
			Hermes.sSingleton.RegisterMessageBox("LevelGenerator", this);
		}

		void SetupScene(ScenePackage scene_package, SceneData scene_data, SceneSetupDelegate on_setup_done)
		{
			// Without scene data both the extra parameters and the additional prefab are skipped,
			// and listeners get null parameters.
			object[] scene_additionl_setup_parameters = scene_data == null ? null : scene_data.pSceneSetupParameters;

			if(scene_data != null && scene_data.pSceneAdditionalPrefab != null)
			{
				scene_data.pSceneAdditionalPrefab.AcquireInstance();
			}

			// Listeners receive this component as sender and a three-element array of package,
			// parameters and callback, with the callback last.
			on_scene_setup_starting_.InvokeEvent(this, new object[] { this, new object[] { scene_package, 
																							scene_additionl_setup_parameters, 
																							on_setup_done } });
		}

		void ExitScene(SceneExitModeEnum exit_mode)
		{
			// The event fires before unregistering, so listeners run while this box is still
			// registered.
			on_scene_exiting_.InvokeEvent(this, new object[] { this, exit_mode });
			Hermes.sSingleton.UnRegisterMessageBox("LevelGenerator", this);
		}

		#region IHermesMessageReciever Interface
		public void HermesMessageRecieved(HermesMessage message)
		{
			int message_code = (int)((object[])message.pContents)[0];

			switch(message_code)
			{
				case 2:
					// Index 2 uses "as" and may be null. The package and delegate are hard casts
					// that throw on a wrong type.
					SetupScene((ScenePackage)((object[])message.pContents)[1], ((object[])message.pContents)[2] as SceneData, (SceneSetupDelegate)((object[])message.pContents)[3]);
					break;

				case 1:
					ExitScene((SceneExitModeEnum)((object[])message.pContents)[1]);
					break;
			}
		}
		#endregion
	}
} // Priterix.LevelGeneration namespace
