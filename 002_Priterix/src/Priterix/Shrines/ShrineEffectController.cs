/*
 * Keeps the player's shrine effects and their on-body animation. AddEffect clears any existing
 * effects before adding, so at most one is active. Listeners hear on_add_ and on_remove_, and
 * UpdateVisual plays the animation paired with the first effect's shrine type, or Idle when there
 * is none. Update ticks each effect every frame, timed effects remove themselves through
 * RemoveEffect, and player death clears everything.
 */
using Priterix.Player;
using Priterix.Sound;
using Priterix.Stat;
using UnityEngine;
using System.Collections.Generic;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.Loot;
using UnityEngine.Assertions;
using Pathfinding;
using Valrarel.Data;

namespace Priterix.Shrines {
	public class ShrineEffectController : MonoBehaviour {
		private PlayerBase player_;

		private List<ShrineEffect> activeShrineEffects;

		[SerializeField] private Animator animator_;
		[SerializeField]List<ShrineAnimationPair> shrine_aniamtions_;

		private const string kIdleAnimationState = "Idle";

		public event ShrineEffectModifiedDelegate on_add_;
		public event ShrineEffectModifiedDelegate on_remove_;

		private void OnPlayerDeath() {
			RemoveAllEffects();
		}

		private void UpdateVisual() {
			ShrineEffect effect = null;

			if (activeShrineEffects.Count > 0) {
				effect = activeShrineEffects[0];
			}

			if (effect == null) {
				animator_.Play(kIdleAnimationState);
			} else {
				var pair = shrine_aniamtions_.Find(s => s.pPair1 == effect.pShrineType);
				if (pair != null) {
					animator_.Play(pair.pPair2);
				}
			}
		}

		private void RemoveEffect(ShrineEffect effect, bool update_visual) {
			// Listeners are told before the effect is destroyed and taken out of the list, so it
			// is still in activeShrineEffects when they run.
			if (on_remove_ != null) {
				on_remove_(effect);
			}
			effect.DestroyEffect();
			activeShrineEffects.Remove(effect);
			// RemoveAllEffects passes false so the animation is chosen once, after the whole list
			// is cleared.
			if (update_visual) {
				UpdateVisual();
			}
		}

		public void AddEffect(ShrineEffect effect) {
			if (activeShrineEffects.Count > 0) {
				RemoveAllEffects();
			}
			activeShrineEffects.Add(effect);
			if (on_add_ != null) {
				on_add_(effect);
			}
			UpdateVisual();
		}

		public void RemoveEffect(ShrineEffect effect) {
			RemoveEffect(effect, true);
		}

		public void RemoveAllEffects() {
			while (activeShrineEffects.Count > 0) {
				RemoveEffect(activeShrineEffects[0], false);
			}
			UpdateVisual();
		}

		private void Awake() {
			// The controller must sit on a direct child of the player, since Awake reads
			// PlayerBase from the parent.
			player_ = transform.parent.GetComponent<PlayerBase>();
			activeShrineEffects = new List<ShrineEffect>();

			player_.AddOnDeathMethod(OnPlayerDeath, true);
		}

		private void OnEnable() {
			UpdateVisual();
		}

		private void Update() {
			// An effect's Update can remove itself through RemoveEffect; Count is rechecked on
			// each pass, so the shrunk list is not overrun.
			for (int i = 0; i < activeShrineEffects.Count; ++i) {
				activeShrineEffects[i].Update();
			}
		}
	}

	/// <summary>
	/// startTime comes from the level clock at construction; the controller calls Update every
	/// frame and DestroyEffect on removal.
	/// </summary>
	public abstract class ShrineEffect {
		protected PlayerBase player_;
		protected float startTime;
		private ShrineTypeEnum shrine_type_;
		private Sprite icon_;

		public ShrineEffect(PlayerBase player, Sprite icon, ShrineTypeEnum shrine_type) {
			player_ = player;
			icon_ = icon;
			shrine_type_ = shrine_type;

			startTime = Time.pLevel.pTime;
		}

		public ShrineTypeEnum pShrineType {
			get { return shrine_type_; }
		}

		public Sprite pIcon {
			get { return icon_; }
		}

		protected abstract void CreateEffect();

		public abstract void DestroyEffect();

		public virtual void Update() { }
	}

	public class StatModiferShrineEffect : ShrineEffect {
		private List<StatAndModifierPair> statModifiers;
		private StatNodeReference duration;
		private bool isActive;

		public StatModiferShrineEffect(PlayerBase player, Sprite icon, List<StatAndModifierPair> statModifiers, StatNodeReference duration, ShrineTypeEnum shrine_type) : base(player, icon, shrine_type) {
			this.statModifiers = statModifiers;
			this.duration = duration;
			CreateEffect();
		}

		public override void DestroyEffect() {
			for (int i = 0; i < statModifiers.Count; ++i) {
				player_.pStatsComponent.RemoveModifier(new StatEnumModifier(statModifiers[i].pPair1, statModifiers[i].pPair2));
			}
		}

		protected override void CreateEffect() {
			if (statModifiers != null) {
				for (int i = 0; i < statModifiers.Count; ++i) {
					player_.pStatsComponent.AddModifier(new StatEnumModifier(statModifiers[i].pPair1, statModifiers[i].pPair2));
				}
			}
		}

		public override void Update() {
			// Example: an effect started at 20 with duration 15 removes itself on the first frame
			// after 35; duration is read anew each frame.
			if (Time.pLevel.pTime > startTime + duration.GetValue()) {
				player_.pShrineEffectController.RemoveEffect(this);
			}
		}
	}
}
