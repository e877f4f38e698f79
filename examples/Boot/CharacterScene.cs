// The playable characters' prefabs, built in code the way the engine's loader builds them from the prefab files.
using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using Valrarel.Events;
using Valrarel.FMOD;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Randomness;
using Priterix.Animation;
using Priterix.Character.Daughter01.AbilitySlowArea;
using Priterix.Character.Player.Daughter01.Rain_Of_Arrow;
using Priterix.DivineRelic;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Player.AI;
using Priterix.Player.Input;
using Priterix.Rune;
using Priterix.Shrines;
using Priterix.Stat;
using Priterix.TimeScale;
using Priterix.UI;
using Priterix.Utilities;
using Priterix.VFX;
using ZenraRen;

namespace Priterix.Boot
{
	public partial class BootScene
	{
		// Each character's prefab, by its PlayerCharacterEnum.
		private PrefabHandle[] CharacterPrefabs(Transform parent)
		{
			PrefabHandle[] players = new PrefabHandle[kCharacters.Length];
			// The father's rune table; SON_01's HFSM is built of his states, which read it too.
			RuneData[] john_runes = new[] { Rune(RuneTypeEnum.JohnShieldUsesStaminaButIgnoreAllDamage, "energy_use"),
				Rune(RuneTypeEnum.JohnShieldBlockingStunsTarget, "stun_duration"), Rune(RuneTypeEnum.JohnPrimaryAttackLessDmgStaminaDrain, "drain_amount"),
				Rune(RuneTypeEnum.JohnPrimaryAttackDividedByNoEnemies, "bonus_value"), Rune(RuneTypeEnum.JohnPrimaryAttackMagicalAttacks, "bonus_multiplier_value", "magic_use"),
				Rune(RuneTypeEnum.JohnPrimaryAttackBonusNoOfEnemiesHit, "base_value", "bonus_value"), Rune(RuneTypeEnum.JohnShieldDashFireTrail, "duration"),
				Rune(RuneTypeEnum.JohnShieldSlamFire, "duration"), Rune(RuneTypeEnum.JohnSwordFallStun, "stun_duration"), Rune(RuneTypeEnum.JohnPrimaryAttackBleed),
				Rune(RuneTypeEnum.JohnPrimaryAttackPushback), Rune(RuneTypeEnum.JohnSwordFallBiggerRange) };
			// The pushback rune's visual, which a swing that hurts puts on the enemy (a blank pooled object).
			GameObject pushback_visual = Prefab(parent, "Pushback visual");
			pushback_visual.AddComponent<PooledObjectComponent>();
			john_runes[10].prefab_handle = PooledHandle(pushback_visual);
			players[(int)PlayerCharacterEnum.FATHER] = CharacterPrefab<Father, FatherHFSM>(parent, john_runes, delegate (Father father)
				{
					// Behind his shield, Mouse0 dashes and Mouse1 slams.
					FormAbilities(father, 3, 92);
					// His roll and his swings end on the notification his states wait for; a swing that ends goes through its
					// transition (played in the direction he faces) back to standing. From its middle his roll can be cancelled
					// into an attack or another roll.
					Roll(father, Priterix_NotificationsEnum.ANIMATION_NOTIFY_END, Priterix_NotificationsEnum.ANIMATION_CANCEL_ENABLE);
					Animator animator = father.transform.Find("Body").GetComponent<Animator>();
					foreach (string clip in new[] { "PrimaryAttack01", "PrimaryAttack02" })
					{
						EndingClip(animator, clip, Priterix_NotificationsEnum.ANIMATION_NOTIFY_END);
						foreach (AnimationDirectionEnum direction in new[] { AnimationDirectionEnum.Up, AnimationDirectionEnum.Side, AnimationDirectionEnum.Down })
						{
							EndingClip(animator, clip + "-Transition" + DirectionalAnimationComponent.kDirectionSeparator + direction, Priterix_NotificationsEnum.ANIMATION_NOTIFY_END);
						}
					}
					// His sword wave strikes midway and ends in the swords' fall; his shield holds while the ability is held
					// and he has energy.
					EndingClip(animator, "SwordWave", Priterix_NotificationsEnum.ANIMATION_NOTIFY_END, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					EndingClip(animator, "SwordFallEnd");
					Fill(father, "fallingSwordHandle", EffectPrefab<FallingSword>(father, "Falling sword"));
					AbilityFinish(father, PlayerAbilityTypeEnum.Ability, 43);
					// Behind his shield, his shield slam strikes all around him midway; his shield dash starts midway, with his
					// shield's weapon on, and slides him along its curve into its end.
					EndingClip(animator, "ShieldSlam", null, Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
					EndingClip(animator, "ShieldDash", 117, null, Priterix_NotificationsEnum.ANIMATION_Ablity_Start, Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
					EndingClip(animator, "ShieldDashEnd", 117, null);
					Fill(father.GetComponent<FatherHFSM>(), "ShieldDash_move_curve_", AnimationCurve.Linear(0f, 0f, 0.4f, 1f));
					Fill(Fill(father, "shield_dash_trails_", new TrailingShadowComponent[0]), "shield_dash_effect_trails_", new TrailingShadowComponent[0]);
					// What his sword, shield and soul sacrifice cost, deal and last; one swing in ten may bring heaven's grace,
					// a status that his main effect receiver takes.
					Stats(father, 0f, StatEnum.JohnShieldThornDmg, StatEnum.JohnShieldManaLeach, StatEnum.PrimaryAttackBleedDamage);
					Stats(father, 0.1f, StatEnum.JohnHeavensGraceChance);
					Stats(father, 1f, StatEnum.JohnSwordWaveEnergyUse, StatEnum.JohnShieldHitEnergyUse, StatEnum.JohnShieldSlamEnergyUse, StatEnum.JohnShieldDashCooldown,
						StatEnum.JohnShieldSlamStunDuration, StatEnum.JohnShieldDashStunDuration, StatEnum.JohnSoulSacrificeFillAmount, StatEnum.JohnSwordWaveRadius);
					Stats(father, 4f, StatEnum.JohnSwordWaveDamage, StatEnum.JohnSwordWaveRange, StatEnum.JohnShieldSlamDamage, StatEnum.JohnShieldDashDamage,
						StatEnum.JohnShieldSlamPushback, StatEnum.JohnShieldDashPushback, StatEnum.JohnShieldDashDistance);
					Get<List<EffectEnum>>(father.GetComponent<EffectReceiver>(), "applicable_effect_types_").Add(EffectEnum.Status);
				}, typeof(StatusEffectSymbolManager), typeof(StatusEffectHandlerComponent));
			players[(int)PlayerCharacterEnum.SON_01] = CharacterPrefab<Mark, Son01HFSM>(parent, john_runes, null);
			players[(int)PlayerCharacterEnum.SON_02] = CharacterPrefab<Kevin, Son02HFSM>(parent, new[] { Rune(RuneTypeEnum.KevinExecuteMaxFrenzy),
				Rune(RuneTypeEnum.KevinExecuteVampirism, "heal_factor"), Rune(RuneTypeEnum.KevinFONMoreDmgLessRange, "RangeFator"), Rune(RuneTypeEnum.KevinFONPeneteration),
				Rune(RuneTypeEnum.KevinFONPushback), Rune(RuneTypeEnum.KevinFONThrowExplosiveDaggers), Rune(RuneTypeEnum.KevinFrenzyStackCriticalChance, "AttSpdFactor", "CritFactor"),
				Rune(RuneTypeEnum.KevinFrenzyStackDamage, "AttSpdFactor", "DmgFactor"), Rune(RuneTypeEnum.KevinMaxFrenzyHPRegen), Rune(RuneTypeEnum.KevinMaxFrenzyManaRegen),
				Rune(RuneTypeEnum.KevinMaxFrenzyMultiDirectionChance), Rune(RuneTypeEnum.KevinSDPoison), Rune(RuneTypeEnum.KevinSDStun, "stun_time"), Rune(RuneTypeEnum.KevinVanishAOE),
				Rune(RuneTypeEnum.kevinSDChanceAttackMore) }, delegate (Kevin kevin)
				{
					// Vanished, Mouse0 executes and Mouse1 starts his shadow dance: a shadow at an enemy within reach, whose
					// animation plays when the pool hands it out, strikes the enemy midway and goes back to the pool at its end.
					FormAbilities(kevin, 140, 141);
					Son02HFSM kevin_hfsm = kevin.GetComponent<Son02HFSM>();
					Fill(kevin_hfsm, "ShadowDance_attack_effect_package", Damage(DamageRangeEnum.Melee));
					Fill(kevin_hfsm, "ShadowDance_shadowEffectHandle", EffectPrefab<KevinShadowAttackComponent>(kevin, "Shadow", delegate (KevinShadowAttackComponent shadow)
						{
							Animator shadow_animator = shadow.gameObject.AddComponent<Animator>();
							AnimatorStatePlayerComponent shadow_player = Fill(shadow.gameObject.AddComponent<AnimatorStatePlayerComponent>(), "state_names_", new List<string> { "Strike" });
							Fill(shadow_player, "activation_mode_", ActivationModeEnum.Manual);
							Get<ValrarelEvent>(shadow.GetComponent<PooledObjectComponent>(), "on_acquired_").AddTarget(new ValrarelEventTarget(shadow_player, "Activate_EventHandler"));
							AnimationClip strike = new AnimationClip() { name = "Strike" };
							strike.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.5f, 1f));
							strike.AddEvent(new AnimationEvent() { time = 0.25f, functionName = "DamageEnemy" });
							strike.AddEvent(new AnimationEvent() { time = 0.5f, functionName = "EffectEnd" });
							AnimatorOverrideController clips = new AnimatorOverrideController();
							clips["Strike"] = strike;
							shadow_animator.runtimeAnimatorController = clips;
						}));
					Roll(kevin, Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE);
					// His swing, his fan of knives thrown midway, and his vanish, which leaves its effect where he stood.
					Animator animator = kevin.transform.Find("Body").GetComponent<Animator>();
					EndingClip(animator, "NewPrimaryAttack");
					EndingClip(animator, "FanOfKnives", null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					EndingClip(animator, "Vanish");
					// His execute strikes midway with its own weapon and ends in his attack.
					EndingClip(animator, "Execute", null, Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE);
					kevin.vanishEffectHandle = EffectPrefab<KevinVanishEffectComponent>(kevin, "Vanish effect");
					// His frenzy: the weapon trail's colours from no stack to the most stacks.
					GameObject frenzy = new GameObject("Frenzy");
					frenzy.transform.SetParent(kevin.transform);
					kevin.frenzyComponent = Fill(Fill(FillAssets(frenzy.AddComponent<KevinFrenzyComponent>()), "maxStackCount", 5), "trail_colors_", new[] { Color.white, Color.red });
					kevin.frenzyComponent.attackSpeedFactor = 0.1f;
					Stats(kevin, 0f, StatEnum.KevinPoisonStrikeDamageMultiplier, StatEnum.KevinConcenterationDodgeBonus, StatEnum.KevinConcenterationTimeBonus,
						StatEnum.KevinExecuteBleedDamage, StatEnum.KevinFanOfKnivesPushSpeed, StatEnum.KevinVanishMovementSpeedBonus);
					// What his knives, execute, shadow dance and vanish deal, cost and last.
					Stats(kevin, 1f, StatEnum.KevinFanOfKnivesEnergyUse, StatEnum.KevinShadowDanceTargetNumber, StatEnum.KevinSoulSacrificeStunTime,
						StatEnum.KevinVanishCooldownTime, StatEnum.KevinVanishTime);
					Stats(kevin, 4f, StatEnum.KevinExecuteDamage, StatEnum.KevinFanOfKnivesDamage, StatEnum.KevinShadowDanceDamage);
					Stats(kevin, 1f, StatEnum.KevinFrenzyBonusUpgrade);
					Stats(kevin, 4f, StatEnum.KevinFrenzyDurationUpgrade);
				});
			players[(int)PlayerCharacterEnum.DAUGHTER_01] = CharacterPrefab<Linda, Daughter01HFSM>(parent, new RuneData[0], delegate (Linda linda)
				{
					Focus(linda);
					Roll(linda, Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE);
					// Her bow, whose own animation (played in the eight directions that it faces) looses the arrow and tells her
					// HFSM when each shot and pause is over, while her body draws, holds and lowers it.
					RangeWeaponComponent bow = RangeWeapon(linda, "Primary attack weapon");
					Fill(linda, "m_pAttackRangeWeapon", bow);
					// Her explosive arrow is shot into the sky (its sprite a blank one) and falls, once out of sight, where she aims;
					// its blast there hurts the enemies within a unit and a half, and the end of the blast's animation lets both go.
					PrefabHandle sky_arrow = EffectPrefab<ShootableFromSky>(linda, "Sky arrow", delegate (ShootableFromSky arrow)
						{
							Get<ValrarelEvent>(arrow.GetComponent<PooledObjectComponent>(), "on_created_").AddTarget(new ValrarelEventTarget(arrow, "OnCreatedInitialize"));
							arrow.gameObject.AddComponent<SpriteRenderer>().sprite = BlankSprite(8);
							Fill(arrow, "defaultGroundHitEffect", EffectPrefab<ShootableSkyAreaDamage>(linda, "Sky arrow blast", delegate (ShootableSkyAreaDamage blast)
								{
									Fill(Fill(blast, "Radius", StatNodeReference.CreateConstMode(1.5f)), "m_sensibleLayers", new List<CombatLayer> { CombatLayer.Enemy });
									Animator blast_animator = blast.gameObject.AddComponent<Animator>();
									blast_animator.runtimeAnimatorController = new AnimatorOverrideController();
									AnimationClip hit = new AnimationClip() { name = "Hit" };
									hit.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.5f, 1f));
									hit.AddEvent(new AnimationEvent() { time = 0.5f, functionName = "AnimationEvent_ExplosionDone" });
									((AnimatorOverrideController)blast_animator.runtimeAnimatorController)["Hit"] = hit;
								}));
						});
					RangeWeaponComponent sky_bow = Fill(Fill(RangeWeapon(linda, "Secondary attack weapon"), "m_count", 1), "m_shootable", sky_arrow);
					Fill(linda, "m_sAttackRangeWeapon", Fill(sky_bow, "m_effectPackage", Damage(DamageRangeEnum.Range)));
					Animator bow_animator = bow.gameObject.AddComponent<Animator>();
					bow_animator.runtimeAnimatorController = new AnimatorOverrideController();
					FaceDirectionComponent bow_face = Fill(bow.gameObject.AddComponent<FaceDirectionComponent>(), "body_", bow.transform);
					Daughter01HFSM hfsm = linda.GetComponent<Daughter01HFSM>();
					Fill(hfsm, "primary_weapon_face_direction_component_", bow_face);
					Fill(hfsm, "primary_weapon_animator_", Fill(Fill(bow.gameObject.AddComponent<DirectionalAnimationComponent>(), "animator_", bow_animator), "face_direction_", bow_face));
					foreach (AnimationDirectionEnum direction in Enum.GetValues(typeof(AnimationDirectionEnum)))
					{
						string suffix = DirectionalAnimationComponent.kDirectionSeparator + direction;
						EndingClip(bow_animator, PlayerAnimationStates.Linda.PWeaponShoot + suffix, null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
						EndingClip(bow_animator, PlayerAnimationStates.Linda.PWeaponPause + suffix, (int)Priterix_EventsEnum.RANGE_READY, null);
					}
					Animator animator = linda.transform.Find("Body").GetComponent<Animator>();
					EndingClip(animator, PlayerAnimationStates.Linda.PAttStandStart);
					EndingClip(animator, PlayerAnimationStates.Linda.PAttStandHold);
					EndingClip(animator, PlayerAnimationStates.Linda.PAttStandPause, (int)Priterix_EventsEnum.RANGE_READY, null);
					EndingClip(animator, PlayerAnimationStates.Linda.PAttStandEnd);
					// Her explosive arrow is loosed midway through its animation, and her slowing area (her ability) is set at its
					// start.
					EndingClip(animator, PlayerAnimationStates.Linda.ExplosiveArrow, (int)Priterix_EventsEnum.ANIMATION_COMPLETE, null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					EndingClip(animator, PlayerAnimationStates.Linda.Trap, 131, null, Priterix_NotificationsEnum.ANIMATION_Ablity_Start);
					// Her soul sacrifice fills her focus midway, on her own notification.
					EndingClip(animator, "SoulSacrifice", null, Priterix_NotificationsEnum.ANIMATION_Ablity_Start);
					// In her focus (which drains over ten seconds) Mouse1 rains arrows: her sky arrow, loosed midway, turns out of
					// sight into a rain of four arrows over where she aims, whose ground effect hurts the enemies within a unit
					// and a half every quarter of a second until they have fallen.
					Get<AbilityDataPackage[]>(linda.GetComponent<PlayerInputControllerManager>(), "ability_data_packages_")[4] = Ability(PlayerAbilityTypeEnum.Secondary, 128);
					EndingClip(animator, PlayerAnimationStates.Linda.RainOfArrow, (int)Priterix_EventsEnum.ANIMATION_COMPLETE, null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					Fill(hfsm, "RainOfArrow_remaining_roa_cooldown_stat_", Cooldown());
					GameObject rain = new GameObject("Rain of arrows");
					rain.transform.SetParent(linda.transform);
					RainOfArrow rain_of_arrows = rain.AddComponent<RainOfArrow>();
					Fill(Fill(Fill(rain_of_arrows, "radius", StatNodeReference.CreateConstMode(1.5f)), "amount", StatNodeReference.CreateConstMode(4f)), "duration", StatNodeReference.CreateConstMode(1f));
					Fill(Fill(rain_of_arrows, "damageStep", 0.25f), "speed_", 10f);
					Fill(rain_of_arrows, "m_shootable", EffectPrefab<ArrowRainArrow>(linda, "Rain arrow", delegate (ArrowRainArrow arrow)
						{
							Get<ValrarelEvent>(arrow.GetComponent<PooledObjectComponent>(), "on_created_").AddTarget(new ValrarelEventTarget(arrow, "OnCreatedInitialize"));
						}));
					Fill(rain_of_arrows, "m_AOE", EffectPrefab<RainOfArrowAOE>(linda, "Rain ground effect", delegate (RainOfArrowAOE ground)
						{
							Get<ValrarelEvent>(ground.GetComponent<PooledObjectComponent>(), "on_created_").AddTarget(new ValrarelEventTarget(ground, "OnCreated"));
							ground.gameObject.AddComponent<Animator>();
							ground.gameObject.AddComponent<FMODUnity.StudioEventEmitter>();
							Fill(ground.gameObject.AddComponent<PlayerFMODEventHandler>(), "sound_emitter_", ground.gameObject.AddComponent<ValrarelSoundEmitter>());
							Fill(Fill(ground, "m_sensibleLayers", new List<CombatLayer> { CombatLayer.Enemy }), "damage", DamageEffectAsset.CreateEffectAsset(0f, -1f, DamageTypesEnum.Physical, 1, false, false, false, DamageRangeEnum.Range));
						}));
					Fill(hfsm, "SecondaryAttack_remaining_explosive_arrow_cooldown_stat_", Cooldown());
					Fill(hfsm, "ability_coolDown", StatNodeReference.CreateConstMode(0f));
					Fill(linda, "defaultAbilitySlowAreaPrefabHandleAsset", EffectPrefab<LindaAbilitySlowAreaComponent>(linda, "Slow area"));
					Fill(linda, "lindaStats", new[] { LindaStat(LindaStatsEnum.AttackMoveSpeed, 0.5f), LindaStat(LindaStatsEnum.PrimaryAttFocusGain, 1f),
						LindaStat(LindaStatsEnum.PrimaryAttFocusUse, 1f), LindaStat(LindaStatsEnum.SecondaryAttFocusGain, 1f), LindaStat(LindaStatsEnum.SteadyAimDamageGain, 0.1f),
						LindaStat(LindaStatsEnum.CullTheWeak, 0f), LindaStat(LindaStatsEnum.SoulSacrificeFocusFill, 1f), LindaStat(LindaStatsEnum.ROAFocusUse, 1f),
						LindaStat(LindaStatsEnum.TrapDuration, 1f) });
					Fill(linda, "focusStatModifiers", new FocusModifierSet[0]);
					Passives(linda, PlayableCharacterUpgradeEnum.Linda_SteadyAim, PlayableCharacterUpgradeEnum.Linda_CullTheWeak);
					// The prefab's pool events: she listens for rune changes while acquired and sets up her steady aim on her first update.
					PooledObjectComponent pooled = linda.GetComponent<PooledObjectComponent>();
					pooled.pOnFirstUpdate.AddTarget(new ValrarelEventTarget(linda, "FirstUpdate"));
					Get<ValrarelEvent>(pooled, "on_acquired_").AddTarget(new ValrarelEventTarget(linda, "RegisterEvents"));
					pooled.pOnReleasing.AddTarget(new ValrarelEventTarget(linda, "UnRegisterEvents"));
				});
			players[(int)PlayerCharacterEnum.DAUGHTER_02] = CharacterPrefab<Lucy, LucyHFSM>(parent, new RuneData[0], delegate (Lucy lucy)
				{
					Focus(lucy);
					// In her rage, Mouse0 held casts her fire ray (letting it go ends it) and Mouse1 her arcane blast.
					FormAbilities(lucy, 135, 137);
					AbilityFinish(lucy, (PlayerAbilityTypeEnum)4, 136);
					Roll(lucy, Priterix_NotificationsEnum.ANIMATION_CACHE_ENABLE);
					// Her roll leaves a fading shadow of her behind.
					LucyHFSM hfsm = lucy.GetComponent<LucyHFSM>();
					Fill(hfsm, "Roll_leftDecoy", EffectPrefab<LucyBlinkLeftEffect>(lucy, "Blink shadow"));
					// Her shot leaves from her weapon's point midway through her attack, whose end pops her back to Stand Move;
					// her tornado is cast midway through its animation, and her decoy (her ability) is set at its start.
					Animator animator = lucy.transform.Find("Body").GetComponent<Animator>();
					EndingClip(animator, "PrimaryAttack", (int)Priterix_BaseEventCodeEnum.STATE_POP, null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					EndingClip(animator, "Tornado", (int)Priterix_EventsEnum.ANIMATION_COMPLETE, null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					EndingClip(animator, PlayerAnimationStates.Lucy.Decoy, 131, null, Priterix_NotificationsEnum.ANIMATION_Ablity_Start);
					Fill(hfsm, "SecondaryAttack_remaining_tornado_cooldown_stat_", Cooldown());
					Fill(hfsm, "ability_coolDown", StatNodeReference.CreateConstMode(0f));
					Fill(hfsm, "SecondaryAttack_tornadoHandle", EffectPrefab<Tornado>(lucy, "Tornado", delegate (Tornado tornado)
						{
							Fill(tornado, "duration", StatNodeReference.CreateConstMode(0f));
							tornado.gameObject.AddComponent<Rigidbody2D>();
							RandomMovementComponent movement = tornado.gameObject.AddComponent<RandomMovementComponent>();
							Fill(Fill(movement, "movementRadius_", StatNodeReference.CreateConstMode(0f)), "movementSpeed_", StatNodeReference.CreateConstMode(0f));
							Fill(tornado, "movement_", movement);
						}));
					Fill(lucy, "DecoyHandle", EffectPrefab<LucyDecoy>(lucy, "Decoy"));
					Fill(lucy, "m_pAttackRangeWeapon", RangeWeapon(lucy, "Primary attack weapon"));
					// Her fire ray stays off until her fire ray state turns it on; its own animation starts it (a fifth of a
					// second), keeps it and ends it (then it goes off).
					GameObject fire_ray = new GameObject("Fire ray");
					fire_ray.transform.SetParent(lucy.transform);
					fire_ray.SetActive(false);
					AnimatorOverrideController ray_clips = new AnimatorOverrideController();
					foreach (string clip in new[] { "Start", "Enabled", "End" })
					{
						ray_clips[clip] = new AnimationClip() { name = clip, wrapMode = clip == "Enabled" ? WrapMode.Loop : WrapMode.Default };
						ray_clips[clip].SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 0.2f, 1f));
					}
					ray_clips["Start"].AddEvent(new AnimationEvent() { time = 0.2f, functionName = "OnStartAnimationOver" });
					ray_clips["End"].AddEvent(new AnimationEvent() { time = 0.2f, functionName = "OnEnded" });
					Animator ray_animator = fire_ray.AddComponent<Animator>();
					ray_animator.runtimeAnimatorController = ray_clips;
					FireRay ray = Fill(FillAssets(Fill(fire_ray.AddComponent<FireRay>(), "animator_", ray_animator)), "laser_max_length_", 6f);
					Fill(lucy, "m_fireRay", ray);
					LineWeapon ray_weapon = Fill(Fill(Get<LineWeapon>(ray, "weapon_"), "sensible_layers_", new List<CombatLayer> { CombatLayer.Enemy }), "radius", 0.5f);
					Fill(ray_weapon, "effectPackage", Damage(DamageRangeEnum.Range));
					// Her ray starts, stays while held and ends; her arcane blast strikes all around her midway.
					foreach (string clip in new[] { "RayStart", "RayStay", "RayEnd" })
					{
						EndingClip(animator, clip, clip == "RayStart" ? (int)Priterix_EventsEnum.ANIMATION_COMPLETE : (int)Priterix_EventsEnum.ANIMATION_END, null);
					}
					EndingClip(animator, PlayerAnimationStates.Lucy.fireBlast, (int)Priterix_EventsEnum.ANIMATION_COMPLETE, null, Priterix_NotificationsEnum.ANIMATION_SHOOT);
					Fill(hfsm, "ArcaneBlast_remaining_arcaneBlast_cooldown_stat_", Cooldown());
					List<LucySpeceficStatSet> stats = new List<LucySpeceficStatSet>();
					foreach (LucyStatsEnum stat in new[] { LucyStatsEnum.PrimaryAttFocusGain, LucyStatsEnum.SecondaryAttFocusGain, LucyStatsEnum.ArcaneBlastDamage,
						LucyStatsEnum.ArcaneBlastFocusUse, LucyStatsEnum.FireRayDamage, LucyStatsEnum.FireRayFocusUse, LucyStatsEnum.SoulSacrificeHealAmount,
						LucyStatsEnum.TornadoManaUse, LucyStatsEnum.ProtectiveWardDamageConsumption, LucyStatsEnum.DecoyHP, LucyStatsEnum.DecoyManaUse, LucyStatsEnum.TrapDuration })
					{
						stats.Add(new LucySpeceficStatSet { EnumValue = stat, StatValue = StatNodeReference.CreateConstMode(1f) });
					}
					Fill(lucy, "lucyStats", stats.ToArray());
					// In her rage she hits harder, and the second modifier's value is the share of her maximum health she gains.
					Fill(lucy, "focusStatModifiers", new[] { new FocusModifierSet { stat = StatEnum.PrimaryAttackDamage, modifier = new StatModifier(StatModifierType.Additive, 2f) },
						new FocusModifierSet { stat = StatEnum.HealthMaximum, modifier = new StatModifier(StatModifierType.Additive, 0.5f) } });
					Fill(lucy, "protectiveWardDuration", StatNodeReference.CreateConstMode(5f));
					Passives(lucy, PlayableCharacterUpgradeEnum.Lucy_RageUse, PlayableCharacterUpgradeEnum.Lucy_ProtectiveWard);
					// Her rage starts and ends with an animation, and trails follow her while it lasts.
					EndingClip(lucy.transform.Find("Body").GetComponent<Animator>(), "FocusStart");
					EndingClip(lucy.transform.Find("Body").GetComponent<Animator>(), "FocusEnd");
					GameObject trail = new GameObject("Rage trail");
					trail.transform.SetParent(lucy.transform);
					trail.SetActive(false);
					TrailingShadowComponent shadow = FillAssets(Fill(trail.AddComponent<TrailingShadowComponent>(), "facing_compontn_", lucy.GetComponent<FaceDirectionComponent>()));
					Fill(Fill(shadow, "alpha_curve_", AnimationCurve.Linear(0f, 1f, 1f, 0f)), "flicker_distribution_", new RangeValue(0f, 1f));
					Fill(Fill(shadow, "flicker_amount_", new RangeValue(0f, 0.5f)), "jazz_interval_", new RangeValue(0.1f, 0.2f));
					Fill(lucy.GetComponent<LucyHFSM>(), "RageForm_lucyRageTrailEffects", new[] { shadow });
				});
			players[(int)PlayerCharacterEnum.COUSIN] = CharacterPrefab<Cousin, CousinHFSM>(parent, new RuneData[0], null);
			// Each character's primary attack deals his base damage (the stat data's), which an item such as the Ring of
			// Alteration raises.
			foreach (PlayerCharacterEnum character in kCharacters)
			{
				StatComponentEntry damage = players[(int)character].GetNormalPrefab().GetComponent<StatComponent>().FindStat(StatEnum.PrimaryAttackDamage);
				damage.pStatNodeReference.SetRecursiveMode(parent.GetComponent<StatStaticDataContainer>().GetPlayerStat(character, StatEnum.BaseDamage));
			}
			return players;
		}

		// A character's prefab: its body and parts, stats, input controller and ability packages (all unlocked), and the
		// parts of its own that the character reads (extras adds those that need more than a blank component).
		public static PrefabHandle CharacterPrefab<TPlayer, THFSM>(Transform parent, RuneData[] runes, Action<TPlayer> extras, params Type[] parts) where TPlayer : PlayerBase where THFSM : HFSMComponent
		{
			GameObject holder = new GameObject(typeof(TPlayer).Name + " (prefab)");
			holder.transform.SetParent(parent);
			holder.SetActive(false);
			GameObject root = new GameObject(typeof(TPlayer).Name);
			// The characters stand on the layer that enemies' weapons hurt.
			root.layer = LayerMask.NameToLayer("PlayerHitable");
			root.transform.SetParent(holder.transform);
			GameObject body = new GameObject("Body");
			body.transform.SetParent(root.transform, false);
			Animator animator = body.AddComponent<Animator>();
			body.AddComponent<AnimationEventToHFSMComponent>();
			// The character's sounds, on the two channels of its body's sound emitter.
			GameObject sound = new GameObject("Sound");
			sound.transform.SetParent(body.transform);
			sound.AddComponent<FMODUnity.StudioEventEmitter>();
			sound.AddComponent<FMODUnity.StudioEventEmitter>();
			Fill(body.AddComponent<PlayerFMODEventHandler>(), "sound_emitter_", sound.AddComponent<ValrarelSoundEmitter>());
			// The character's death, roll and attack animations tell its HFSM when they end; an attack's swing enables its
			// weapon on the way.
			animator.runtimeAnimatorController = new AnimatorOverrideController();
			foreach (string clip in new[] { "Die", "Evade", "EvadeSheathed", "PrimaryAttack", "PrimaryAttack01", "PrimaryAttack02", "SecondaryAttack" })
			{
				EndingClip(animator, clip);
			}
			// The soul sacrifice gives its effect (and reveals the secrets on screen) midway and ends back in standing.
			EndingClip(animator, "SoulSacrifice", null, Priterix_NotificationsEnum.ANIMATION_BEHAVIOR1_START);
			root.AddComponent<PooledObjectComponent>();
			root.AddComponent<CircleCollider2D>().radius = 0.5f;
			root.tag = "PlayerTag";
			root.AddComponent<Rigidbody2D>();
			StatComponent stats = root.AddComponent<StatComponent>();
			foreach (StatEnum stat in new[] { StatEnum.MoveSpeed, StatEnum.PrimaryAttackSpeed, StatEnum.SecondaryAttackSpeed, StatEnum.SecondaryAttackDamage, StatEnum.PrimaryAttackPushSpeed, StatEnum.SecondaryAttackPushSpeed, StatEnum.EnergyPointMax,
				StatEnum.EnergyRegenSpeedFactor, StatEnum.EnergyUseSpeedFactor, StatEnum.RollStartSpeed, StatEnum.CritDamage })
			{
				stats.AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(4f)));
			}
			stats.AddStat(StatEnum.HealthMaximum, new StatComponentEntry(StatNodeReference.CreateConstMode(50f)));
			stats.AddStat(StatEnum.PrimaryAttackDamage, new StatComponentEntry(StatNodeReference.CreateConstMode(50f)));
			stats.AddStat(StatEnum.XPGain, new StatComponentEntry(StatNodeReference.CreateConstMode(1f)));
			stats.AddStat(StatEnum.Luck, new StatComponentEntry(StatNodeReference.CreateConstMode(1f)));
			stats.AddStat(StatEnum.CritChance, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			stats.AddStat(StatEnum.PrimaryAttackRangeFactor, new StatComponentEntry(StatNodeReference.CreateConstMode(1f)));
			stats.AddStat(StatEnum.SecondaryAttackRangeFactor, new StatComponentEntry(StatNodeReference.CreateConstMode(1f)));
			// What the worn items change: the health regained each second, the share of physical damage taken off, and the
			// factor of a health globe's heal.
			stats.AddStat(StatEnum.HealthRegeneration, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			stats.AddStat(StatEnum.PhysicalDamageReduction, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			stats.AddStat(StatEnum.HG_HealFactor, new StatComponentEntry(StatNodeReference.CreateConstMode(1f)));
			// A push moves the character when its power is above this resist, and slows down by its stop acceleration.
			stats.AddStat(StatEnum.PushbackResist, new StatComponentEntry(StatNodeReference.CreateConstMode(0f)));
			FillAssets(Fill(root.AddComponent<THFSM>(), "initialize_mode_", ActivationModeEnum.Manual));
			root.AddComponent<HealthComponent>();
			root.AddComponent<MovementComponent>();
			Fill(root.AddComponent<PushComponent>(), "m_stopAcceleration", 20f);
			root.AddComponent<StatModifierEffectHandlerComponent>();
			root.AddComponent<RuneManagerComponent>();
			root.AddComponent<DivineRelicContainerComponent>();
			root.AddComponent<InGameInteractionManager>();
			// The shrine effects the character holds, on a child of its own whose animator plays the glow of the shrine in use.
			GameObject shrine_effects = new GameObject("Shrine effects");
			shrine_effects.transform.SetParent(root.transform, false);
			List<ShrineAnimationPair> glows = new List<ShrineAnimationPair>();
			foreach (ShrineTypeEnum shrine_type in Enum.GetValues(typeof(ShrineTypeEnum)))
			{
				glows.Add(new ShrineAnimationPair { pPair1 = shrine_type, pPair2 = shrine_type + " glow" });
			}
			Fill(Fill(shrine_effects.AddComponent<ShrineEffectController>(), "animator_", shrine_effects.AddComponent<Animator>()), "shrine_aniamtions_", glows);
			// The level-up visual over the character, hidden until a level rises: its clip (half a second, looping, so that
			// it plays again at the next level-up) pushes its time handle and hides it. The clip's slow motion, camera shake
			// and burst at the enemies around (time data for the handle, the Shake and Damage events) are left out: they
			// change each fight after a level-up (see the README's Status).
			GameObject level_up = new GameObject("Level up");
			level_up.transform.SetParent(root.transform, false);
			level_up.AddComponent<SpriteRenderer>().sprite = BlankSprite(32);
			AnimatorOverrideController level_up_clips = new AnimatorOverrideController();
			level_up_clips["Level up"] = EventClip("Level up", 0.5f, "ShrinkTime", "Hide");
			level_up_clips["Level up"].wrapMode = WrapMode.Loop;
			Animator level_up_animator = level_up.AddComponent<Animator>();
			level_up_animator.runtimeAnimatorController = level_up_clips;
			level_up_animator.Play("Level up");
			TimeScaleHandle time_handle = Fill(level_up.AddComponent<TimeScaleHandle>(), "time_datas_", new TimeHandleData[0]);
			Fill(level_up.AddComponent<LevelUpVisualizer>(), "time_handle_", time_handle);
			StaminaComponent stamina = root.AddComponent<StaminaComponent>();
			Fill(stamina, "maxEnergyStat", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(4f)));
			Fill(stamina, "m_regenSpeedStat", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(1f)));
			FaceDirectionComponent face = Fill(root.AddComponent<FaceDirectionComponent>(), "body_", body.transform);
			Fill(Fill(body.AddComponent<DirectionalAnimationComponent>(), "animator_", animator), "face_direction_", face);
			AbilityDataPackage[] abilities = new AbilityDataPackage[(int)PlayerAbilityTypeEnum.Max];
			for (int i = 0; i < abilities.Length; ++i)
			{
				abilities[i] = Ability((PlayerAbilityTypeEnum)i);
			}
			PlayerInputControllerManager input = root.AddComponent<PlayerInputControllerManager>();
			Fill(input, "ability_data_packages_", abilities);
			NormalPlayerInputControllerComponent normal_input = root.AddComponent<NormalPlayerInputControllerComponent>();
			Fill(input, "active_input_controller_", normal_input);
			root.AddComponent<SlowEffectComponent>();
			root.AddComponent<PoisonEffectComponent>();
			EffectReceiver receiver = Receiver(root, Clock(animator, TimeType.Player), normal_input);
			foreach (Type part in parts)
			{
				FillAssets(root.AddComponent(part));
			}
			TPlayer player = root.AddComponent<TPlayer>();
			// The AI part that plays the character in in-game cutscenes and hands it back to the player's input.
			GameObject ai = new GameObject("AI");
			ai.transform.SetParent(root.transform);
			PlayerAIHFSM ai_hfsm = Fill(Fill(ai.AddComponent<PlayerAIHFSM>(), "initialize_mode_", ActivationModeEnum.Manual), "player_component_", player);
			AIPlayerInputControllerComponent ai_input = Fill(Fill(ai.AddComponent<AIPlayerInputControllerComponent>(), "ai_hfsm_", ai_hfsm), "input_controller_manager_", input);
			Fill(ai_input, "normal_player_input_controller_", normal_input);
			Fill(player, "effect_receivers_", new List<EffectReceiver> { receiver });
			Fill(player, "main_effect_receiver_", receiver);
			Fill(player, "rune_data_container_", Fill(ScriptableObject.CreateInstance<RuneDataContainer>(), "runes_", new List<RuneData>(runes)));
			player.mFaceFourDirectionComponent = face;
			player.mPlayerGroundCursorArrow = face;
			if (extras != null)
			{
				extras(player);
			}
			FillAssets(player);
			Arm(root, CombatLayer.Enemy, 2.5f);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.Initialize(root, false);
			return handle;
		}

		// The event that starts each ability type in the players' HFSMs (their edges out of Stand Move): primary attack,
		// secondary attack, ability, soul sacrifice, roll.
		private static readonly int[] kAbilityStartEvents = { (int)Priterix_EventsEnum.RollAttack, 92, 42, 143, (int)PlayerHFSMEventEnums.Roll };

		// An ability package, unlocked, that the input controller starts in the character's HFSM (by its type's event,
		// unless given another); letting go of its input tells the HFSM nothing unless the character's HFSM waits for that
		// (AbilityFinish).
		private static AbilityDataPackage Ability(PlayerAbilityTypeEnum type, int start_event = -1)
		{
			return new AbilityDataPackage { ability_type_ = type, ability_level_stat_ = StatNodeReference.CreateConstMode(1f),
				cooldown_duration_ = StatNodeReference.CreateConstMode(1f), energy_cost_ = StatNodeReference.CreateConstMode(0f),
				hfsm_start_event_ = (Priterix_EventsEnum)(start_event < 0 ? kAbilityStartEvents[(int)type] : start_event) };
		}

		// The event that letting go of an ability's input pushes into the character's HFSM.
		private static void AbilityFinish(PlayerBase player, PlayerAbilityTypeEnum type, int finish_event)
		{
			Get<AbilityDataPackage[]>(player.GetComponent<PlayerInputControllerManager>(), "ability_data_packages_")[(int)type].hfsm_finish_event_ = (Priterix_EventsEnum)finish_event;
		}

		// The fifth and sixth ability packages (past the roll's, which its input doesn't start), which the character's
		// special form (the father's shield, Kevin's vanish, Lucy's rage) puts in the primary and secondary slots: what
		// their keys start in the character's HFSM while it lasts.
		private static void FormAbilities(PlayerBase player, int primary_event, int secondary_event)
		{
			PlayerInputControllerManager input = player.GetComponent<PlayerInputControllerManager>();
			List<AbilityDataPackage> abilities = new List<AbilityDataPackage>(Get<AbilityDataPackage[]>(input, "ability_data_packages_"));
			abilities[4] = Ability(PlayerAbilityTypeEnum.Primary, primary_event);
			abilities.Add(Ability(PlayerAbilityTypeEnum.Secondary, secondary_event));
			Fill(input, "ability_data_packages_", abilities.ToArray());
		}

		// A clip of the character's animation that tells its HFSM when it ends, a second after it starts, by the event that
		// ends the state or by the notification that the state playing it waits for; an attack's swing enables the melee
		// weapon for its middle.
		private static void EndingClip(Animator animator, string name, Priterix_NotificationsEnum? end_notification = null, params Priterix_NotificationsEnum[] midway)
		{
			EndingClip(animator, name, (int)Priterix_EventsEnum.ANIMATION_END, end_notification, midway);
		}

		// The same, ending with the event end_event of the character's HFSM.
		private static void EndingClip(Animator animator, string name, int end_event, Priterix_NotificationsEnum? end_notification, params Priterix_NotificationsEnum[] midway)
		{
			AnimationClip clip = new AnimationClip() { name = name };
			clip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0f, 1f, 1f, 1f));
			if (name.Contains("Attack") && !name.Contains(DirectionalAnimationComponent.kDirectionSeparator))
			{
				clip.AddEvent(new AnimationEvent() { time = 0.2f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_ENABLE });
				clip.AddEvent(new AnimationEvent() { time = 0.5f, functionName = "PushNotification", intParameter = (int)Priterix_NotificationsEnum.ANIMATION_MELEE_WEAPON_DISABLE });
			}
			foreach (Priterix_NotificationsEnum notification in midway)
			{
				clip.AddEvent(new AnimationEvent() { time = 0.5f, functionName = "PushNotification", intParameter = (int)notification });
			}
			if (end_notification.HasValue)
			{
				clip.AddEvent(new AnimationEvent() { time = 1f, functionName = "PushNotification", intParameter = (int)end_notification.Value });
			}
			else
			{
				clip.AddEvent(new AnimationEvent() { time = 1f, functionName = "PushEvent", intParameter = end_event });
			}
			((AnimatorOverrideController)animator.runtimeAnimatorController)[name] = clip;
		}

		// The focus that a focus-based character (Linda, Lucy) fills by hitting and that drains while it runs: ten points,
		// a point a second.
		private static void Focus(PlayerBase player)
		{
			FocusComponent focus = player.gameObject.AddComponent<FocusComponent>();
			Fill(focus, "maxEnergyStat", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(10f)));
			Fill(focus, "m_regenSpeedStat", Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(0f)));
			focus.depletionRatio = StatNodeReference.CreateConstMode(1f);
		}

		// The character's roll: the curve its roll state moves it along, and the end of its evade animations, which its roll
		// state hears as a notification, with the notifications of their middle.
		private static void Roll(PlayerBase player, Priterix_NotificationsEnum end_notification, params Priterix_NotificationsEnum[] midway)
		{
			Fill(player.GetComponent<HFSMComponent>(), "Roll_move_curve_", AnimationCurve.Linear(0f, 0f, 1f, 1f));
			EndingClip(player.transform.Find("Body").GetComponent<Animator>(), "Evade", end_notification, midway);
			EndingClip(player.transform.Find("Body").GetComponent<Animator>(), "EvadeSheathed", end_notification, midway);
		}

		// A pooled prefab that the character spawns, blank but for the part that the character's code reads; it waits
		// beside the character's prefab.
		private static PrefabHandle EffectPrefab<T>(PlayerBase player, string name, Action<T> setup = null) where T : Component
		{
			GameObject prefab = new GameObject(name, typeof(PooledObjectComponent));
			prefab.transform.SetParent(player.transform.parent);
			T part = prefab.AddComponent<T>();
			if (setup != null)
			{
				setup(part);
			}
			FillAssets(part);
			return PooledHandle(prefab);
		}

		// A range weapon on a child of the character, whose animation events go to the character's HFSM; its shots leave
		// from its own position, and its sprite shows while it aims.
		private static RangeWeaponComponent RangeWeapon(PlayerBase player, string name)
		{
			GameObject weapon = new GameObject(name);
			weapon.transform.SetParent(player.transform);
			weapon.AddComponent<AnimationEventToHFSMComponent>();
			weapon.AddComponent<SpriteRenderer>();
			return FillAssets(Fill(weapon.AddComponent<RangeWeaponComponent>(), "m_points", new List<Transform> { weapon.transform }));
		}

		// The time left before an ability can be used again, which has no wait.
		private static RemainingCooldownStatAsset Cooldown()
		{
			return Fill(ScriptableObject.CreateInstance<RemainingCooldownStatAsset>(), "cooldown_duration_", StatNodeReference.CreateConstMode(0f));
		}

		private static LindaSpeceficStatSet LindaStat(LindaStatsEnum stat, float value)
		{
			return new LindaSpeceficStatSet { EnumValue = stat, StatValue = StatNodeReference.CreateConstMode(value) };
		}

		// The character's upgrade-tree nodes that its code asks about, each at rank 1.
		private static void Passives(PlayerBase player, params PlayableCharacterUpgradeEnum[] upgrades)
		{
			List<PlayerPassiveAbilities.PassiveAbility> passives = new List<PlayerPassiveAbilities.PassiveAbility>();
			foreach (PlayableCharacterUpgradeEnum upgrade in upgrades)
			{
				passives.Add(new PlayerPassiveAbilities.PassiveAbility { upgrade_enum_ = upgrade,
					statUpgradeAsset = Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(1f)) });
			}
			Fill(Get<PlayerPassiveAbilities>(player, "passive_abilities_"), "passive_abilities_", passives);
		}

		// Stats of the character's own, each a constant.
		private static void Stats(PlayerBase player, float value, params StatEnum[] stats)
		{
			foreach (StatEnum stat in stats)
			{
				player.GetComponent<StatComponent>().AddStat(stat, new StatComponentEntry(StatNodeReference.CreateConstMode(value)));
			}
		}

		// A rune's data as the character's rune table holds it: the parameters that the character's states read, blank.
		private static RuneData Rune(RuneTypeEnum type, params string[] parameters)
		{
			List<RuneData.Parameter> values = new List<RuneData.Parameter>();
			foreach (string parameter in parameters)
			{
				values.Add(new RuneData.Parameter { name_ = parameter });
			}
			return Fill(new RuneData { rune_type_ = type, modifiers = new StatEnumModifier[0], directModifiers = new StatEnumModifier[0] }, "parameters_", values);
		}
	}
}
