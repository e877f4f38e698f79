// The enemies that the game's events and its tutorial name, set in code the way a designer sets their prefab files:
// each kind with its own class and HFSM, its clips and the events its states wait for, its weapons, its stats from the
// enemies' stat table, and the corpse its death throws.
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Animation;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.MiniBoss;
using Priterix.Stat;
using Priterix.VFX.Throw;
using Priterix.Weapon;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		#region Event enemies
		// The masher goblin's prefab: it walks at the players and swings its club (its attack's clip enables its weapon at
		// a fifth of a second, with the club's swing and sound), which hurts them within a unit. Its health, damage and move
		// speed are those of the stat table's masher row (the table's fourth); its death throws its corpse.
		private PrefabHandle MasherGoblinPrefab(Transform parent)
		{
			MasherGoblin masher = EnemyPrefab<MasherGoblin, MasherGoblinHSFM>(parent, "Masher goblin", EnemyCharacterEnum.MasherGoblin, 60f, 1f, 1f, "AttackStart", "Attack", "Hit");
			masher.m_attackMeleeWeapon = MeleeEnemyParts(masher, 4);
			CorpseThrow(masher);
			ClipEvent(masher, "Attack", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
			ClipEvent(masher, "Attack", 0.2f, "MasherGoblin_Attack");
			GameObject club = new GameObject("Club");
			club.transform.SetParent(masher.pAnimator.transform, false);
			SpriteRenderer club_sprite = club.AddComponent<SpriteRenderer>();
			club_sprite.enabled = false;
			MasherGoblinHSFM hfsm = masher.GetComponent<MasherGoblinHSFM>();
			Fill(Fill(hfsm, "Attack_pMeleeWeapon", masher.m_attackMeleeWeapon), "Attack_sprite_renderer_", club_sprite);
			Fill(hfsm, "Attack_weapon_animator_", club.AddComponent<Animator>());
			return PooledHandle(masher.gameObject);
		}

		// The dark claw's prefab: it comes in through its spawn clip when a spawner sets it, circles its target for half
		// a second when it is within two units of it, lunges (its attack's start) and claws (its attack's clip enables its
		// weapon at a fifth of a second, with its sound), which hurts the players within two units, then backs away; a hit
		// stops it (its hit clip). Its health, damage and move speed are those of the stat table's dark claw row (the
		// table's fifth); its death throws its corpse.
		private PrefabHandle DarkClawPrefab(Transform parent)
		{
			DarkClaw claw = EnemyPrefab<DarkClaw, DarkClawHFSM>(parent, "Dark claw", EnemyCharacterEnum.DarkClaw, 40f, 1f, 2f, "Spawn", "AttackStart", "Attack", "Hit");
			claw.m_attackMeleeWeapon = Fill(MeleeEnemyParts(claw, 5), "circle_radius_", 2f);
			CorpseThrow(claw);
			claw.GetComponent<StatComponent>().AddStat(StatEnum.HitCancelResist, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			Fill(claw, "m_wait_before_attack_time", new RangeValue(0.5f, 0.5f));
			ClipEvent(claw, "Attack", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
			ClipEvent(claw, "Attack", 0.2f, "DarkClaw_Attack");
			ClipEvent(claw, "Attack", 0.4f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE);
			// Its walk and its attack sound on emitters of their own.
			Get<Valrarel.FMOD.ValrarelSoundEmitter>(claw.GetComponentInChildren<EnemiesFMODEventHandler>(true), "sound_emitter_").gameObject.AddComponent<FMODUnity.StudioEventEmitter>();
			DarkClawHFSM hfsm = Fill(claw.GetComponent<DarkClawHFSM>(), "Attack_pMeleeWeapon", claw.m_attackMeleeWeapon);
			Fill(hfsm, "Attack_Start_move_curve_", AnimationCurve.Linear(0f, 0f, 0.5f, 1f));
			return PooledHandle(claw.gameObject);
		}

		// The spear soldier's prefab: in sense of its target it chooses every half a second to walk at it or, seeing it, to
		// throw its spear (its weapon's aim clip readies the throw; its throw's clip shoots at a fifth of a second a spear
		// that flies eight units and hurts the players); within a unit it thrusts (its attack's clip enables its weapon at
		// a fifth of a second), which hurts them within a unit. A hit stops it, but not while it throws. Its health,
		// damage and move speed are those of the stat table's spear soldier row (the table's sixth); its death throws its
		// corpse.
		private PrefabHandle SpearSoldierPrefab(Transform parent)
		{
			SpearSoldier soldier = EnemyPrefab<SpearSoldier, SpearSoldierHFSM>(parent, "Spear soldier", EnemyCharacterEnum.SpearSoldier, 40f, 1f, 1f, "AttackStart", "Attack", "Hit", "RangeAttackStart", "RangeAttack");
			CircleWeaponComponent melee_weapon = MeleeEnemyParts(soldier, 6);
			CorpseThrow(soldier);
			StatComponent stats = soldier.GetComponent<StatComponent>();
			stats.AddStat(StatEnum.HitCancelResist, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			stats.AddStat(StatEnum.SecondaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(1f)));
			ClipEvent(soldier, "Attack", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
			ClipEvent(soldier, "Attack", 0.2f, "FMODEvent_SpearSoldier_MeleeAttack");
			ClipEvent(soldier, "RangeAttackStart", 0f, "FMODEvent_SpearSoldier_RangeAttackStart");
			ClipEvent(soldier, "RangeAttack", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_SHOOT);
			ClipEvent(soldier, "RangeAttack", 0.2f, "FMODEvent_SpearSoldier_RangeAttackShoot");
			// Its spear: the range weapon, hidden until a throw shows it, whose animator's aim clip tells the HFSM when the
			// throw is ready.
			GameObject spear = new GameObject("Attack range weapon");
			spear.transform.SetParent(soldier.transform, false);
			RangeWeaponComponent range_weapon = Fill(spear.AddComponent<RangeWeaponComponent>(), "m_spriteRenderer", spear.AddComponent<SpriteRenderer>());
			spear.AddComponent<AnimationEventToHFSMComponent>();
			Animator spear_animator = spear.AddComponent<Animator>();
			AnimatorOverrideController spear_clips = new AnimatorOverrideController();
			spear_clips["Aim"] = EventClip("Aim", 0.5f);
			spear_clips["Aim"].AddEvent(new AnimationEvent() { time = 0.5f, functionName = "PushEvent", intParameter = (int)Priterix_EventsEnum.RANGE_READY });
			spear_clips["Shoot"] = EventClip("Shoot", 0.5f);
			spear_animator.runtimeAnimatorController = spear_clips;
			Arm(soldier.gameObject, CombatLayer.Player, 1f);
			Fill(Fill(soldier, "m_attackMeleeWeapon", melee_weapon), "m_attackRangeWeapon", range_weapon);
			SpearSoldierHFSM hfsm = Fill(Fill(soldier.GetComponent<SpearSoldierHFSM>(), "Attack_pMeleeWeapon", melee_weapon), "weapon_animator_", spear_animator);
			Fill(hfsm, "Range_Attack_Start_RangeAttackHitCancelModifer", new StatModifier(StatModifierType.Additive, 10f));
			return PooledHandle(soldier.gameObject);
		}

		// The archer goblin's prefab: in sense of its target, while it is on the screen, it draws (its attack's start
		// clip), aims its bow for half a second to a second and shoots (its bow's shoot start clip readies the shot; its
		// shoot clip looses at a tenth of a second an arrow that flies eight units and hurts the players), then may step
		// aside. A hit stops it. Its health, damage and move speed are those of the stat table's archer row (the table's
		// seventh); its death throws its corpse.
		private PrefabHandle ArcherGoblinPrefab(Transform parent)
		{
			ArcherGoblin archer = EnemyPrefab<ArcherGoblin, ArcherGoblinHFSM>(parent, "Archer goblin", EnemyCharacterEnum.ArcherGoblin, 40f, 1f, 6f, "AttackStart", "AttackShoot", "Hit");
			EnemyParts(archer, 7);
			CorpseThrow(archer);
			archer.GetComponent<StatComponent>().AddStat(StatEnum.HitCancelResist, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			ClipEvent(archer, "AttackShoot", 0.1f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_SHOOT);
			// Its bow: the range weapon, hidden but while it aims and shoots, whose animator's shoot start clip tells the
			// HFSM when the shot is ready.
			GameObject bow = new GameObject("Attack range weapon");
			bow.transform.SetParent(archer.transform, false);
			RangeWeaponComponent range_weapon = Fill(bow.AddComponent<RangeWeaponComponent>(), "m_spriteRenderer", bow.AddComponent<SpriteRenderer>());
			bow.AddComponent<AnimationEventToHFSMComponent>();
			Animator bow_animator = bow.AddComponent<Animator>();
			AnimatorOverrideController bow_clips = new AnimatorOverrideController();
			bow_clips["ShootStart"] = EventClip("ShootStart", 0.3f);
			bow_clips["ShootStart"].AddEvent(new AnimationEvent() { time = 0.3f, functionName = "PushEvent", intParameter = (int)Priterix_EventsEnum.ANIMATION_END });
			bow_animator.runtimeAnimatorController = bow_clips;
			Arm(archer.gameObject, CombatLayer.Player, 1f);
			Fill(Fill(archer, "m_attackRangeWeapon", range_weapon), "weapon_animator_", bow_animator);
			return PooledHandle(archer.gameObject);
		}

		// The goblin queen's prefab, the mini-boss challenge's mini-boss: in reach (two units) she chooses, even chances,
		// to charge or to chase the players for a second; within three units she charges, else she strikes (her attack's
		// clip enables her fist at a fifth of a second, a lunge of a unit). Her charge's start clip turns her at her target
		// and moves her on (its alert's sound), then she runs at six units a second for half a second to a second (her
		// charge's clip, its run's sound), her charge's weapon hurting the players within a unit, and slows down (her
		// charge's end clip) and stands. A hit doesn't stop her charge. Her health, damage and move speed are those of the
		// stat table's goblin queen row (the table's eighth); she shows the boss's health bar, and her death throws her
		// corpse and, as a mini-boss, leaves the level going on.
		private PrefabHandle GoblinQueenPrefab(Transform parent)
		{
			GoblinQueen queen = EnemyPrefab<GoblinQueen, GoblinQueenHFSM>(parent, "Goblin queen", EnemyCharacterEnum.GoblinQueen, 150f, 1f, 2f, "AttackStart", "Attack", "ChargeStart", "Charge", "ChargeEnd", "Hit");
			CircleWeaponComponent charge_weapon = Part<CircleWeaponComponent>(queen.gameObject, "Charge weapon", 0f, 0f);
			CircleWeaponComponent melee_weapon = MeleeEnemyParts(queen, 8);
			CorpseThrow(queen);
			queen.GetComponent<StatComponent>().AddStat(StatEnum.SecondaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(2f)));
			Fill(Fill(queen, "is_this_mini_boss_", true), "hpBarHandle", HealthBarPrefab(parent));
			Fill(Fill(queen, "m_charge_attack_duration_", new RangeValue(0.5f, 1f)), "m_minimum_distance_", new RangeValue(1.5f, 2f));
			ClipEvent(queen, "Attack", 0.2f, "PushNotification", (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
			ClipEvent(queen, "Attack", 0.2f, "GoblinQueen_Fist");
			ClipEvent(queen, "ChargeStart", 0f, "FMODEVENT_GoblinQueen_ChargeAlert");
			ClipEvent(queen, "Charge", 0f, "GoblinQueen_ChargeWalk");
			// Her walk, on an emitter of its own, with each step of her move clip.
			((AnimatorOverrideController)queen.pAnimator.runtimeAnimatorController)["Move"] = EventClip("Move", 0.5f, "GoblinQueen_Walk");
			Get<Valrarel.FMOD.ValrarelSoundEmitter>(queen.GetComponentInChildren<EnemiesFMODEventHandler>(true), "sound_emitter_").gameObject.AddComponent<FMODUnity.StudioEventEmitter>();
			GoblinQueenHFSM hfsm = queen.GetComponent<GoblinQueenHFSM>();
			Fill(Fill(hfsm, "Behavior_Choose_charge_probality_", 0.5f), "Chasing_chasing_time_", new RangeValue(1f, 1f));
			Fill(Fill(hfsm, "Should_Charge_charge_offset_", 1f), "Attack_Delay_attack_delay_", 0.5f);
			Fill(Fill(hfsm, "Melee_Attack_pMoveStartSpeed", 4f), "Melee_Attack_pMoveStopAcceleration", 8f);
			Fill(Fill(hfsm, "Melee_Attack_pMeleeWeapon", melee_weapon), "Charge_Attack_pMeleeWeapon", charge_weapon);
			Fill(Fill(hfsm, "Charge_Attack_pDisableHit", true), "Charge_Attack_pMoveStartSpeed", 6f);
			Fill(hfsm, "Charge_Attack_Start_charge_start_move_curve_", AnimationCurve.Linear(0f, 0f, 0.5f, 2f));
			Fill(hfsm, "Charge_Attack_End_charge_start_move_curve_", AnimationCurve.Linear(0f, 2f, 0.5f, 0f));
			return PooledHandle(queen.gameObject);
		}

		// The corpse that an enemy's death throws, along a throw's arc (the thrown corpse itself is the fight data's).
		private void CorpseThrow(EnemyBase enemy)
		{
			EnemyCorpseThrowHandle handle = ThrowArc(enemy.transform.parent, enemy.name + " corpse throw", ScriptableObject.CreateInstance<EnemyCorpseThrowHandle>());
			handle.pStates = new List<ThrowStateLengthPair> { new ThrowStateLengthPair("Throw", 1f) };
			Fill(enemy, "corpse_throw_handle_", handle);
		}

		// An event of an enemy's clip: at that time it calls the body's method (the HFSM's notifications, the sounds).
		private static void ClipEvent(EnemyBase enemy, string clip, float time, string method, int parameter = 0)
		{
			AnimationClip animation = ((AnimatorOverrideController)Get<Animator>(enemy, "animator_").runtimeAnimatorController)[clip];
			animation.AddEvent(new AnimationEvent() { time = time, functionName = method, intParameter = parameter });
		}
		#endregion
	}
}
