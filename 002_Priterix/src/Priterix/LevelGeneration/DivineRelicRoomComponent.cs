/*
 * Drives a relic room pooled object. On its first pool update it drops loot at each active spawn
 * holder, parents the drop to that holder and sets the animators to "Idle". Entering the table
 * trigger calls Achieve for the player on every relic found under an active holder.
 * DivineRelicAchieved plays "Trigger" and sets the sound parameter, and EffectEnd plays
 * "Achieved".
 */
using Valrarel.FMOD;
using System.Collections.Generic;
using UnityEngine;
using Priterix.DivineRelic;
using Priterix.Loot;
using Priterix.Player;

namespace Priterix.LevelGeneration
{
	public class DivineRelicRoomComponent : MonoBehaviour
	{
		#region Private Variables
		[SerializeField]
		Animator[] animator_;

		[SerializeField]
		ValrarelSoundEmitter emitter_;

		[SerializeField]
		List<Transform> spawn_transforms_;

		[SerializeField]
		LootDropParameterAsset drop_parameters_;
		#endregion

		#region Constructors
		public DivineRelicRoomComponent()
		{

		}
		#endregion

		#region Event Handlers
		public void EffectEnd_EventHandler(object sender, object parameter)
		{
			EffectEnd();
		}
		#endregion

		#region Public Methods
		public void EffectEnd()
		{
			for(int i = 0; i < animator_.Length; i++)
			{
				// Animators on inactive or disabled objects are skipped, and each played state
				// restarts on layer 0 from normalized time 0.
				if(animator_[i].isActiveAndEnabled)
				{
					animator_[i].Play("Achieved", 0, 0f);
				}
			}
		}

		public void DivineRelicAchieved()
		{
			for(int i = 0; i < animator_.Length; i++)
			{
				if(animator_[i].isActiveAndEnabled)
				{
					animator_[i].Play("Trigger", 0, 0f);
				}
			}
			// Emitter slot 0 gets TriggerParameter 50. RoomMusicComponent uses 0 and 100 for the
			// same parameter name.
			emitter_.SetParameterValue(0, "TriggerParameter", 50);
		}
		#endregion

		#region Event Handlers
		void Pool_OnFirstUpdate_EventHandler(object sender, object parameter)
		{
			#region Spawn drops inside holders
			for(int i = 0; i < spawn_transforms_.Count; i++)
			{
				Transform spawn_transform = spawn_transforms_[i];

				if(spawn_transform.gameObject.activeInHierarchy)
				{
					List<GameObject> drops = LootStaticDataContainer.sSingleton.Drop(spawn_transform.position, Vector2.zero, drop_parameters_, null);
					// Only the first returned object is reparented, so an empty list from Drop
					// throws here.
					GameObject drop = drops[0];
					drop.transform.SetParent(spawn_transform);
				}
			}
			#endregion

			for(int i = 0; i < animator_.Length; i++)
			{
				if(animator_[i].isActiveAndEnabled)
				{
					animator_[i].Play("Idle", 0, 0f);
				}
			}
		}

		void TableTrigger_OnEntered_EventHandler(object sender, object parameter)
		{
			for(int i = 0; i < spawn_transforms_.Count; i++)
			{
				Transform spawn_transform = spawn_transforms_[i];

				if(spawn_transform.gameObject.activeInHierarchy)
				{
					// Each active holder is searched separately, so a relic under every active
					// holder is achieved.
					DivineRelicBase divine_relic = spawn_transform.GetComponentInChildren<DivineRelicBase>();
					if(divine_relic != null)
					{
						// The parameter must be the entering Collider2D, and the player is taken
						// from that collider's object.
						PlayerBase player = (parameter as Collider2D).GetComponent<PlayerBase>();
						divine_relic.Achieve(player);
					}
				}
			}
		}
		#endregion
	} // DivineRelicRoomComponent class
} // Priterix.LevelGeneration namespace
