// The Cave's ranged enemy, the spitter worm, set in code the way a designer sets its prefab file: its body and clips, its
// stats from the enemies' stat table, its sense and its range weapon, whose shots hurt the players.
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.Handle;
using Valrarel.Pool;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Loot;
using Priterix.Stat;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Ranged enemy
		// A spitter worm's prefab: it comes within six units of its target and spits at it (its attack's clip shoots at a
		// quarter of a second), a shot at a time that flies eight units and hurts the players; it looks for the players'
		// hitable layer past the obstacles. Its health, damage and move speed are those of the stat table's spitter row (the
		// table's third); the champion data is the chargers', so it is never a champion.
		private PrefabHandle SpitterWormPrefab(Transform parent)
		{
			SpitterWorm spitter = EnemyPrefab<SpitterWorm, SpitterWormHFSM>(parent, "Spitter worm", EnemyCharacterEnum.SpitterWorm, 30f, 1f, 6f, "AttackStart", "Attack", "Hit", "Die");
			GameObject root = spitter.gameObject;
			Fill(spitter, "championable_", false);
			Fill(root.GetComponent<EnemySenseComponent>(), "can_see_player_layer_mask", (LayerMask)(1 << LayerMask.NameToLayer("PlayerHitable") | 1 << LayerMask.NameToLayer("ObstacleHigh") | 1 << LayerMask.NameToLayer("ObstacleLow")));
			Get<ValrarelEvent>(root.GetComponent<PooledObjectComponent>(), "on_releasing_").AddTarget(new ValrarelEventTarget(spitter, "EnemyBase_OnReleasing"));
			EnemyHud(root);
			AnimationClip attack = ((AnimatorOverrideController)root.transform.Find("Body").GetComponent<Animator>().runtimeAnimatorController)["Attack"];
			attack.AddEvent(new AnimationEvent() { time = 0.25f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_SHOOT });
			GameObject weapon = new GameObject("Attack range weapon");
			weapon.transform.SetParent(root.transform, false);
			Fill(spitter, "m_attackRangeWeapon", weapon.AddComponent<RangeWeaponComponent>());
			Arm(root, CombatLayer.Player, 4f);
			EnemyTableStats(root.GetComponent<StatComponent>(), 3);
			// Its death gives 10 experience and, at one death in two (its killer's luck divides the roll), drops a resource.
			root.GetComponent<StatComponent>().AddStat(StatEnum.DeathXPReward, new StatComponentEntry(StatNodeReference.CreateConstMode(10f)));
			Fill(root.AddComponent<LootDropperComponent>(), "drop_paramters_chance_", ResourceDrops(0.5f));
			return PooledHandle(root);
		}

		// The stats that the enemies' stat table gives (health, damage, move speed), read from its row.
		private static void EnemyTableStats(StatComponent stats, int row)
		{
			foreach (StatTypePair stat in stats.pStats)
			{
				StatAssetBase table_stat = stat.pStatEnum == StatEnum.HealthMaximum ? ScriptableObject.CreateInstance<EnemyHealthStat>() : stat.pStatEnum == StatEnum.Damage ? ScriptableObject.CreateInstance<EnemyDamageStat>() : stat.pStatEnum == StatEnum.MoveSpeed ? (StatAssetBase)ScriptableObject.CreateInstance<EnemyMoveSpeedStat>() : null;
				if (table_stat != null)
				{
					((IEntityStat)table_stat).SetRow(row);
					stat.pStat = new StatComponentEntry(StatNodeReference.CreateRecursiveMode(table_stat));
				}
			}
		}
		#endregion
	}
}
