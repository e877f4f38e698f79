/*
 * Repeats an explosion around the player. Activate shows the visual and explodes with the owner's
 * primary attack damage. ExplosionOver hides the visual, records the finish time and clears
 * hasExploded, so Update fires the next pulse delay seconds later. hasExploded is true during an
 * explosion and after OnAcquired, so Update idles until the first Activate.
 */
using UnityEngine;
using Priterix.Common;
using Priterix.Effect;
using Priterix.Player;

namespace Priterix.Shrines {
	public class ExplosionPulseShrinePower : MonoBehaviour, INeedsPlayerOwner, IActivatable {
		[SerializeField] private float delay = 0.5f;
		[SerializeField] private ExplodeComponent explosion;
		private float lastExplosionFinishTime;
		private bool hasExploded = true;
		private PlayerBase player_;
		[SerializeField] private SpriteRenderer explotionVisual;

		public void OnAcquired(object sender, object parameter) {
			hasExploded = true;
			explotionVisual.enabled = false;
			explosion.DoNotDestroyAfterExplosion();
			explosion.pShouldShake = false;
		}

		private void Update() {
			if (hasExploded) {
				return;
			}

			// Example: an explosion ending at time 10 with a delay of 0.5 triggers the next at
			// 10.5.
			if (Time.pPlayer.pTime >= lastExplosionFinishTime + delay) {
				Activate();
			}
		}

		public void setOwner(PlayerBase player) {
			player_ = player;
		}

		public void Activate() {
			explotionVisual.enabled = true;
			explosion.Explode(player_.GetPrimaryAttackDamageStat().GetValue(), player_);
			explosion.OnExplosionOver += ExplosionOver;
			hasExploded = true;
		}

		private void ExplosionOver() {
			explotionVisual.enabled = false;
			lastExplosionFinishTime = Time.pPlayer.pTime;
			explosion.OnExplosionOver -= ExplosionOver;
			hasExploded = false;
		}

		public void Deactivate() {
			// If an explosion is running, unsubscribing means hasExploded is never cleared, so
			// Update stops pulsing.
			if (hasExploded) {
				explosion.OnExplosionOver -= ExplosionOver;
			}
		}
	}
}
