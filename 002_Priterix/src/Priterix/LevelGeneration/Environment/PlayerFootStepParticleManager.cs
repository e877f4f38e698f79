// Foot step particles of an environment: once initialized by the level's environment, leaves a particle behind each walking player every step distance.
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Priterix.GameManager;
using Priterix.Player;

namespace Priterix.LevelGeneration.Environment
{
	/// <summary>
	/// Keeps the last step position of each player and compares it with the current position every
	/// frame.
	/// </summary>
	public class PlayerFootStepParticleManager : MonoBehaviour
	{
		#region Private Variables
		[SerializeField]
		private PrefabHandle foot_step_particle_prefab_;
		[SerializeField]
		private float step_distance_ = 1.0f;

		private bool is_initialized_;
		/// <summary>
		/// Keyed by player instance. An inactive player is skipped but keeps its entry, so on
		/// return the distance is measured from its old step.
		/// </summary>
		private Dictionary<PlayerBase, Vector2> last_step_positions_ = new Dictionary<PlayerBase, Vector2>();
		#endregion

		#region Public Methods
		public void Initialize()
		{
			// Clearing means the first frame after initializing only records positions and drops
			// no particle.
			last_step_positions_.Clear();
			is_initialized_ = true;
		}
		#endregion

		#region Unity Messages
		void Update()
		{
			if (is_initialized_ == false || foot_step_particle_prefab_ == null || GameManagerComponent.sSingleton == null)
			{
				return;
			}

			List<PlayerBase> players = GameManagerComponent.sSingleton.GetPlayers(false);
			if (players == null)
			{
				return;
			}

			for (int i = 0; i < players.Count; i++)
			{
				PlayerBase player = players[i];
				if (player == null || player.gameObject.activeInHierarchy == false)
				{
					continue;
				}

				Vector2 position = player.transform.position;
				Vector2 last_step_position;
				// A player seen for the first time is only recorded.
				if (last_step_positions_.TryGetValue(player, out last_step_position) == false)
				{
					last_step_positions_[player] = position;
				}
				else if (Vector2.Distance(position, last_step_position) >= step_distance_)
				{
					GameObject particle = foot_step_particle_prefab_.AcquireInstance();
					// The particle is parented to this manager and placed at the player's
					// position.
					particle.transform.SetParent(transform);
					particle.transform.position = position;
					last_step_positions_[player] = position;
				}
			}
		}
		#endregion
	}
}
