/*
 * A soul sacrifice variant that freezes each enemy on screen for the duration given by the
 * KevinSoulSacrificeStunTime stat.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Priterix.Player;
using Priterix.Enemy;

public class KevinSoulSacrificeState : PlayerSoulSacrificeBaseState {
	
	#region Constructors/Destructors

	public KevinSoulSacrificeState () : base () {
	}

	#endregion

	protected override void SoulSacrificeEffect() {
		float duration = mPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinSoulSacrificeStunTime).GetValue();
		Priterix.Effect.HaltEffect haltEffect = new Priterix.Effect.HaltEffect(Priterix.Effect.HaltType.Freez, duration, false);
        
		var enemies = EnemyBase.GetOnScreenEnemies().CloneListNonRecursive<EnemyBase>();
		for (int i = 0; i < enemies.Count; ++i) {
			// Each enemy receives its own haltEffect.Clone() rather than the single instance.
			enemies[i].pMainEffectReceiver.ApplyEffect(haltEffect.Clone());
		}
	}
}
