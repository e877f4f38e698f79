/*
 * Registers itself as the "BossLoader" message box once acquired and loads boss prefabs on
 * request. Messages carry an object array whose first element is an int code: code 0 passes the
 * prefab handle at index 1 to the sibling PrefabLoaderComponent, and code 1 unregisters the box.
 * Other codes are ignored.
 */
using Valrarel;
using Valrarel.Handle;
using Valrarel.Messaging;
using Valrarel.Tools;
using UnityEngine;

namespace Priterix.LevelGeneration
{
	#region Require Compnenets
	[RequireComponent(typeof(PrefabLoaderComponent))]
	#endregion
	public class BossPrefabLoaderComponent : MonoBehaviour, IHermesMessageReciever
	{
		#region Event Handlers
		public void OnAquired_EventHandler(object sender, object parameters)
		{
			Hermes.sSingleton.RegisterMessageBox("BossLoader", this);
		}
		#endregion

		#region Interface Methods
		void LoadBoss(PrefabHandle boss_prefab)
		{
			PrefabLoaderComponent prefab_loader_component = GetComponent<PrefabLoaderComponent>();
			prefab_loader_component.LoadPrefab(boss_prefab);
		}

		void Exit()
		{
			Hermes.sSingleton.UnRegisterMessageBox("BossLoader", this);
		}
		#endregion

		#region IHermesMessageReciever Interface
		public void HermesMessageRecieved(HermesMessage message)
		{
			// The contents must be an object array whose first element is a boxed int, or this
			// cast throws.
			int message_code = (int)((object[])message.pContents)[0];

			switch(message_code)
			{
				case 0:
					// The "as" cast yields null when index 1 is not a PrefabHandle.
					LoadBoss(((object[])message.pContents)[1] as PrefabHandle);
					break;

				case 1:
					Exit();
					break;
			}
		}
		#endregion
	} // BossPrefabLoaderComponent class
} // Priterix.LevelGeneration namespace
