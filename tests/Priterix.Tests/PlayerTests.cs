using UnityEngine;
using Valrarel.Data;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.King;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Stat;
using Xunit;

namespace Priterix.Tests
{
	public class PlayerTests
	{
		static SerializableStatAsset Stat(float value)
		{
			return Engine.Fill(ScriptableObject.CreateInstance<SerializableStatAsset>(), "default_value_", StatNodeReference.CreateConstMode(value));
		}

		static FocusComponent Focus(float max, float depletion_per_second)
		{
			GameObject player = new GameObject("Player");
			player.SetActive(false);
			player.AddComponent<Cousin>();
			FocusComponent focus = player.AddComponent<FocusComponent>();
			Engine.Fill(focus, "maxEnergyStat", Stat(max));
			Engine.Fill(focus, "m_regenSpeedStat", Stat(0f));
			focus.depletionRatio = StatNodeReference.CreateConstMode(depletion_per_second);
			focus.Initialize();
			return focus;
		}

		// The run's player as the game starts it: choosing a place of Morta at home loads its level, whose players pass
		// places the selected character (the father) at the level's start point.
		[Fact]
		public void StartedPlayerMovesAttacksOnInputAndLosesHealthToDamage()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Object.FindObjectOfType<Priterix.Morta.MortaPlaceComponent>().Selected();
				Engine.Frames(60);
				PlayerBase player = GameManagerComponent.sSingleton.GetPlayers()[0];
				Vector3 start = player.transform.position;

				Input.SetKey(KeyCode.RightArrow, true);
				Engine.Frames(20);
				Assert.Contains("Move", player.pHFSM.pHFSM.GetActiveStateNames());
				Assert.True(player.transform.position.x > start.x + 0.5f);
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, true);
				Engine.Frames(2);
				Assert.Contains("PrimaryAttack", player.pHFSM.pHFSM.GetActiveStateNames());

				player.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 10f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
				Assert.Equal(40f, player.pHealth.pPoint);
			}
			finally
			{
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, false);
				Input.SetKey(KeyCode.A, false);
				Engine.Quit(scene);
			}
		}

		// A run as the game starts it for the character chosen at home (what the character select menu's play button
		// calls): the Cave's level places the character at its start. Gives what the game logged meanwhile.
		static string InRun(PlayerCharacterEnum character, System.Action<PlayerBase> play)
		{
			System.IO.StringWriter log = new System.IO.StringWriter();
			System.IO.TextWriter console = System.Console.Out;
			System.Console.SetOut(log);
			// A seeded engine: the Cave's procedural layout is the same each run.
			BootScene scene = Engine.StartAtMorning(7);
			try
			{
				GameFlowInterface.Scenes.Home.GoToMorta(character, MortaPlacesEnum.Cave);
				Engine.Frames(60);
				play(GameManagerComponent.sSingleton.GetPlayers()[0]);
			}
			finally
			{
				Input.SetKey(KeyCode.RightArrow, false);
				Input.SetKey(KeyCode.Mouse0, false);
				Input.SetKey(KeyCode.A, false);
				Input.mousePosition = Vector3.zero;
				Engine.Quit(scene);
				System.Console.SetOut(console);
			}
			return log.ToString();
		}

		static string States(PlayerBase player)
		{
			return player.pHFSM.pHFSM.GetActiveStateNames();
		}

		// The character stands in its HFSM's Stand Move part, its sword drawn or sheathed.
		const string kStanding = @"Stand ?Move ?Parent\| Stand(Sheathed)?\| ";

		static void Press(KeyCode key)
		{
			Input.SetKey(key, true);
			Engine.Frames(2);
			Input.SetKey(key, false);
		}

		// Each character starts in the run with its own class and HFSM, walks on the arrow keys, and its primary attack on
		// Mouse0 and its roll on S (the cousin has none) run to their ends back to standing, with nothing failing on the way.
		[Theory]
		[InlineData(PlayerCharacterEnum.FATHER, typeof(Father), "PrimaryAttack", "Roll")]
		[InlineData(PlayerCharacterEnum.SON_02, typeof(Kevin), "PAttack01", "Roll")]
		[InlineData(PlayerCharacterEnum.DAUGHTER_01, typeof(Linda), "PrimaryAttackStart", "Roll")]
		[InlineData(PlayerCharacterEnum.DAUGHTER_02, typeof(Lucy), "PrimaryAttack", "Roll")]
		[InlineData(PlayerCharacterEnum.COUSIN, typeof(Cousin), "PrimaryAttack", null)]
		public void EachCharacterStartsInTheRunMovesAttacksAndRollsOnInput(PlayerCharacterEnum character, System.Type type, string attack, string roll)
		{
			string log = InRun(character, player =>
			{
				Assert.IsType(type, player);
				Vector3 start = player.transform.position;
				Input.SetKey(KeyCode.RightArrow, true);
				Engine.Frames(20);
				Assert.True(player.transform.position.x > start.x + 0.5f, States(player));
				Input.SetKey(KeyCode.RightArrow, false);
				Engine.Frames(10);
				Press(KeyCode.Mouse0);
				Assert.Contains(attack, States(player));
				Engine.Frames(240);
				Assert.Matches(kStanding, States(player));
				if (roll != null)
				{
					Vector3 before = player.transform.position;
					Press(KeyCode.S);
					Assert.Contains(roll, States(player));
					Engine.Frames(120);
					Assert.Matches(kStanding, States(player));
					Assert.True(Vector3.Distance(player.transform.position, before) > 1f, player.transform.position.ToString());
				}
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Each character's soul sacrifice (H, with souls in the inventory) spends a soul, gives its effect midway (the
		// father's energy filled, Kevin's stun of the enemies on screen, Linda's focus, Lucy's heal) and gives the
		// character back standing.
		[Theory]
		[InlineData(PlayerCharacterEnum.FATHER)]
		[InlineData(PlayerCharacterEnum.SON_02)]
		[InlineData(PlayerCharacterEnum.DAUGHTER_01)]
		[InlineData(PlayerCharacterEnum.DAUGHTER_02)]
		public void EachCharactersSoulSacrificeSpendsASoulGivesItsEffectAndEnds(PlayerCharacterEnum character)
		{
			string log = InRun(character, player =>
			{
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(10);
				Priterix.Inventory.InventoryComponent inventory = Priterix.Inventory.InventoryComponent.sSingleton;
				Priterix.Inventory.InventoryItemHandle soul = Priterix.Loot.LootStaticDataContainer.sSingleton.GetSoulInventoryAsset();
				inventory.AddItem(soul, 3);
				player.pPlayerEnergyComponent.ChangePlayerEnergy(-100f);
				player.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 10f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
				Press(KeyCode.H);
				Assert.Contains("SoulSacrifice", States(player));
				Engine.Frames(30);
				Assert.Equal(2, inventory.GetItemCount(soul));
				switch (character)
				{
					case PlayerCharacterEnum.FATHER:
						Assert.Equal(1f, player.pPlayerEnergyComponent.GetEnergyPointToMaxRatio());
						break;
					case PlayerCharacterEnum.SON_02:
						foreach (Priterix.Enemy.Charger charger in door.GetComponentsInChildren<Priterix.Enemy.Charger>())
						{
							Assert.True(Priterix.Utilities.PriterixUtility.CheckForEffect(charger.pMainEffectReceiver, EffectEnum.Halt));
						}
						break;
					case PlayerCharacterEnum.DAUGHTER_01:
						Assert.True(player.GetComponent<FocusComponent>().pCurrentEnergy > 0.5f);
						break;
					default:
						Assert.Equal(50f, player.pHealth.pPoint);
						break;
				}
				Engine.Frames(60);
				Assert.Matches(kStanding, States(player));
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// The secret in the Cave's start room, on the screen where the run starts, is revealed by a soul sacrifice, and its
		// reward (a chest) comes where it was.
		[Fact]
		public void SoulSacrificeRevealsTheSecretOnTheScreenAndItsChest()
		{
			string log = InRun(PlayerCharacterEnum.FATHER, player =>
			{
				SecretComponent secret = Object.FindObjectOfType<SecretComponent>();
				Assert.Contains(secret, SecretComponent.levelSecretsOnScreenList);
				Priterix.Inventory.InventoryComponent.sSingleton.AddItem(Priterix.Loot.LootStaticDataContainer.sSingleton.GetSoulInventoryAsset(), 1);
				Press(KeyCode.H);
				Engine.Frames(30);
				Assert.False(secret.gameObject.activeSelf);
				Assert.Contains(Object.FindObjectsOfType<Priterix.Objects.ChestComponent>(), chest => (chest.transform.position - secret.transform.position).sqrMagnitude < 0.01f);
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// The father's roll goes into a swing from its middle; behind his shield (A held) his slam (Mouse1) hurts the Cave's
		// guards that came at him and his dash (Mouse0) slides him on, each back behind the shield.
		[Fact]
		public void FathersRollGoesIntoASwingAndHisShieldSlamAndDashHitAndEnd()
		{
			string log = InRun(PlayerCharacterEnum.FATHER, player =>
			{
				Press(KeyCode.S);
				Engine.Frames(35);
				Press(KeyCode.Mouse0);
				Assert.Contains("PrimaryAttack", States(player));
				Engine.Frames(120);

				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(100);
				Priterix.Enemy.Charger[] chargers = door.GetComponentsInChildren<Priterix.Enemy.Charger>();
				float health = chargers[0].pHealthComponent.pPoint + chargers[1].pHealthComponent.pPoint;
				Input.SetKey(KeyCode.A, true);
				Engine.Frames(2);
				Press(KeyCode.Mouse1);
				Assert.Contains("ShieldSlam", States(player));
				Engine.Frames(60);
				Assert.Contains("Shield Parent", States(player));
				Assert.True(chargers[0].pHealthComponent.pPoint + chargers[1].pHealthComponent.pPoint < health);

				Vector3 before = player.transform.position;
				Press(KeyCode.Mouse0);
				Assert.Contains("ShieldDash", States(player));
				Engine.Frames(120);
				Assert.Contains("Shield Parent", States(player));
				Assert.True(Vector3.Distance(player.transform.position, before) > 1f);
				Input.SetKey(KeyCode.A, false);
				Engine.Frames(2);
				Assert.Matches(kStanding, States(player));
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Kevin vanished (A) executes on Mouse0, back in his attack, and shadow-dances on Mouse1: his shadow hurts a guard
		// and he stands again; Lucy in her rage casts her arcane blast (Mouse1), which hurts the guards around her, and her
		// fire ray (Mouse0 held, aimed at a guard), which hurts it until she lets go.
		[Fact]
		public void KevinVanishedExecutesAndLucyInHerRageCastsHerArcaneBlastAndFireRay()
		{
			string log = InRun(PlayerCharacterEnum.SON_02, player =>
			{
				Press(KeyCode.A);
				Engine.Frames(62);
				Assert.Contains("Vanish", States(player));
				Press(KeyCode.Mouse0);
				Assert.Contains("Execute", States(player));
				Engine.Frames(62);
				Assert.Matches(kStanding, States(player));
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(60);
				Priterix.Enemy.Charger[] chargers = door.GetComponentsInChildren<Priterix.Enemy.Charger>();
				Press(KeyCode.A);
				Engine.Frames(62);
				Press(KeyCode.Mouse1);
				Assert.Contains("ShadowDance", States(player));
				Engine.Frames(30);
				Assert.True(chargers[0].pHealthComponent.pPoint + chargers[1].pHealthComponent.pPoint < 100f);
				Assert.Matches(kStanding, States(player));
			});
			log += InRun(PlayerCharacterEnum.DAUGHTER_02, player =>
			{
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(100);
				Priterix.Enemy.Charger[] chargers = door.GetComponentsInChildren<Priterix.Enemy.Charger>();
				float health = chargers[0].pHealthComponent.pPoint + chargers[1].pHealthComponent.pPoint;
				for (int hit = 0; hit < 10; ++hit)
				{
					((Lucy)player).OnPrimaryAttackHit();
				}
				Engine.Frames(62);
				Press(KeyCode.Mouse1);
				Assert.Contains("ArcaneBlast", States(player));
				Engine.Frames(40);
				Assert.True(chargers[0].pHealthComponent.pPoint + chargers[1].pHealthComponent.pPoint < health);
				Engine.Frames(30);
				health = chargers[0].pHealthComponent.pPoint;
				Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f) + (chargers[0].transform.position - player.transform.position) * 100f;
				Input.SetKey(KeyCode.Mouse0, true);
				Engine.Frames(2);
				Assert.Contains("FireRayStart", States(player));
				Engine.Frames(90);
				Assert.Contains("FireRay|", States(player));
				Assert.True(chargers[0].pHealthComponent.pPoint < health);
				Input.SetKey(KeyCode.Mouse0, false);
				Engine.Frames(2);
				Assert.Contains("FireRayEnd", States(player));
				Engine.Frames(62);
				Assert.Contains("Stand Move ParentInRage", States(player));
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Lucy's tornado and her decoy each restart the cooldown of their own slot of her abilities on the HUD, and end
		// back in standing.
		[Fact]
		public void LucysTornadoAndDecoyRestartTheCooldownsOfTheirOwnSlots()
		{
			string log = InRun(PlayerCharacterEnum.DAUGHTER_02, player =>
			{
				Priterix.Player.Input.PlayerInputControllerManager input = player.pPlayerInputsController;
				Press(KeyCode.Mouse1);
				Assert.Contains("SecondaryAttack", States(player));
				Assert.True(input.GetActiveAbilityPackage(PlayerAbilityTypeEnum.Secondary).GetCooldownClamped() < 1f);
				Engine.Frames(120);
				Assert.Matches(kStanding, States(player));

				Press(KeyCode.A);
				Assert.Contains("Ability", States(player));
				Assert.True(input.GetActiveAbilityPackage(PlayerAbilityTypeEnum.Ability).GetCooldownClamped() < 1f);
				Engine.Frames(120);
				Assert.Matches(kStanding, States(player));
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Kevin's frenzy: each hit adds a stack up to the most, each stack speeding his attacks, and the stacks fade
		// once he stops hitting for the frenzy's duration.
		[Fact]
		public void KevinsFrenzyStacksUpToItsMostAndFadesWhenHeStopsHitting()
		{
			string log = InRun(PlayerCharacterEnum.SON_02, player =>
			{
				KevinFrenzyComponent frenzy = ((Kevin)player).frenzyComponent;
				frenzy.AddFrenzyEffect();
				frenzy.AddFrenzyEffect();
				Assert.Equal(1.2f, frenzy.GetCurrentAttackSpeedFrenzyBonus(), 3);
				Assert.False(frenzy.CheckIsInMaxStack());
				for (int hit = 0; hit < 4; ++hit)
				{
					frenzy.AddFrenzyEffect();
				}
				Assert.Equal(1.5f, frenzy.GetCurrentAttackSpeedFrenzyBonus(), 3);
				Assert.True(frenzy.CheckIsInMaxStack());

				Engine.Frames(300);
				Assert.Equal(1f, frenzy.GetCurrentAttackSpeedFrenzyBonus());
				Assert.False(frenzy.CheckIsInMaxStack());
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Lucy's rage: her hits fill her focus; full focus starts her rage, which makes her hit harder and heals her,
		// and when the focus has drained the rage ends, taking back the damage bonus and the health it gave.
		// Kevin's fan of knives (the secondary attack key) throws knives all around him that hurt the Cave's guards.
		[Fact]
		public void KevinsKnivesHitTheGuardsAroundHim()
		{
			string log = InRun(PlayerCharacterEnum.SON_02, player =>
			{
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(100);
				Press(KeyCode.Mouse1);
				Engine.Frames(60);
				Priterix.Enemy.Charger[] chargers = door.GetComponentsInChildren<Priterix.Enemy.Charger>();
				Assert.Equal(2, chargers.Length);
				foreach (Priterix.Enemy.Charger charger in chargers)
				{
					Assert.True(charger.pHealthComponent.pPoint < 50f);
				}
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Linda's bow, held on Mouse0 and aimed with the mouse, looses arrow after arrow that hurt the Cave's guard she aims at;
		// her sky arrow (Mouse1) falls where the mouse points, and its blast hurts the guard standing there.
		[Fact]
		public void LindasArrowsAndSkyArrowHitTheGuardsSheAimsAt()
		{
			string log = InRun(PlayerCharacterEnum.DAUGHTER_01, player =>
			{
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(30);
				Priterix.Enemy.Charger[] chargers = door.GetComponentsInChildren<Priterix.Enemy.Charger>();
				Input.SetKey(KeyCode.Mouse0, true);
				for (int frame = 0; frame < 200; ++frame)
				{
					Input.mousePosition = Camera.main.WorldToScreenPoint(chargers[0].transform.position);
					Engine.Frames(1);
				}
				Assert.Contains("Weapon Shoot", States(player));
				Input.SetKey(KeyCode.Mouse0, false);
				Assert.True(chargers[0].pHealthComponent.pPoint < 50f);

				Engine.Frames(120);
				Vector3 target = Priterix.CameraManager.CameraManagerComponent.sSingleton.ScreenToWorldPoint(Input.mousePosition);
				chargers[1].transform.position = new Vector3(target.x, target.y, 0f);
				Press(KeyCode.Mouse1);
				Engine.Frames(150);
				Input.mousePosition = Vector3.zero;
				Assert.True(chargers[1].pHealthComponent.pPoint < 50f);
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Linda in her focus rains arrows (Mouse1) where the mouse points, the start program's four and no more, and their
		// ground effect hurts the guard there.
		[Fact]
		public void LindaInHerFocusRainsArrowsThatHurtTheGuardWhereSheAims()
		{
			string log = InRun(PlayerCharacterEnum.DAUGHTER_01, player =>
			{
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Engine.Teleport(player.transform, door.transform.position + new Vector3(0f, -4f, 0f));
				Engine.Frames(30);
				Priterix.Enemy.Charger charger = door.GetComponentsInChildren<Priterix.Enemy.Charger>()[0];
				Input.mousePosition = new Vector3(960f, 700f, 0f);
				Vector3 target = Priterix.CameraManager.CameraManagerComponent.sSingleton.ScreenToWorldPoint(Input.mousePosition);
				charger.transform.position = new Vector3(target.x, target.y, 0f);
				player.GetComponent<FocusComponent>().FillFocus(10f);
				Engine.Frames(2);
				Press(KeyCode.Mouse1);
				Assert.Contains("RainOfArrow", States(player));
				Engine.Frames(150);
				Input.mousePosition = Vector3.zero;
				Assert.True(charger.pHealthComponent.pPoint < 50f);
				Assert.Equal(4, Object.FindObjectsOfType<Priterix.Character.Player.Daughter01.Rain_Of_Arrow.ArrowRainArrow>().Length);
				Assert.Matches(kStanding, States(player));
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// The cousin's second press during his swing goes through his attack's redo into his next swing.
		[Fact]
		public void CousinsPressDuringHisSwingChainsTheNextSwing()
		{
			string log = InRun(PlayerCharacterEnum.COUSIN, player =>
			{
				Press(KeyCode.Mouse0);
				Engine.Frames(18);
				Press(KeyCode.Mouse0);
				Assert.Contains("PrimaryAttack02", States(player));
			});
			Assert.False(log.Contains("Exception"), log);
		}

		[Fact]
		public void LucysRageStartsOnFullFocusAndEndsWhenItDrains()
		{
			string log = InRun(PlayerCharacterEnum.DAUGHTER_02, player =>
			{
				Lucy lucy = (Lucy)player;
				float damage = lucy.GetPrimaryAttackDamageStat().GetValue();
				lucy.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 10f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
				for (int hit = 0; hit < 10; ++hit)
				{
					lucy.OnPrimaryAttackHit();
				}
				Engine.Frames(2);
				Assert.True(lucy.isInFocus());
				Assert.Contains("RageStart", States(lucy));
				Assert.Equal(damage + 2f, lucy.GetPrimaryAttackDamageStat().GetValue());

				Engine.Frames(60);
				Assert.Contains("RageForm", States(lucy));
				Assert.True(lucy.pHealth.pPoint > 40f);

				// What her rage's abilities spend (eight points) leaves a second of its drain (a point a second).
				lucy.FocusComponent.UseFocus(8f);
				Engine.Frames(180);
				Assert.False(lucy.isInFocus());
				Assert.Contains("NormalForm", States(lucy));
				Assert.Equal(damage, lucy.GetPrimaryAttackDamageStat().GetValue());
				Assert.True(lucy.pHealth.pPoint <= 40f);
			});
			Assert.False(log.Contains("Exception"), log);
		}

		// Linda's steady aim: each hit adds to her primary attack's damage, for up to six hits, and moving loses it.
		[Fact]
		public void LindasSteadyAimGrowsHerDamageForSixHitsUntilSheMoves()
		{
			string log = InRun(PlayerCharacterEnum.DAUGHTER_01, player =>
			{
				Linda linda = (Linda)player;
				float start = linda.GetPrimaryAttackDamageStat().GetValue();
				float last = start;
				for (int hit = 0; hit < 6; ++hit)
				{
					linda.ProgressSteadyAim();
					Assert.True(linda.GetPrimaryAttackDamageStat().GetValue() > last);
					last = linda.GetPrimaryAttackDamageStat().GetValue();
				}
				linda.ProgressSteadyAim();
				Assert.Equal(last, linda.GetPrimaryAttackDamageStat().GetValue());

				Input.SetKey(KeyCode.RightArrow, true);
				Engine.Frames(5);
				Assert.Contains("Move", States(linda));
				Assert.Equal(start, linda.GetPrimaryAttackDamageStat().GetValue());
			});
			Assert.False(log.Contains("Exception"), log);
		}

		[Fact]
		public void FocusFillsUpThenDrainsOverTimeBeforeItCanFillAgain()
		{
			Engine.NewScene();
			FocusComponent focus = Focus(10f, 5f);
			PlayerBase player = focus.GetComponent<PlayerBase>();
			int filled = 0, emptied = 0;
			focus.OnFocusFilledEvent += () => filled++;
			focus.OnFocusEmptiedEvent += () => emptied++;
			Assert.Equal(0f, focus.pCurrentEnergy);

			focus.FillFocus(6f);
			focus.FillFocus(-3f);
			Assert.Equal(6f, focus.pCurrentEnergy);
			Assert.False(focus.isInFocus);

			focus.FillFocus(6f);
			Assert.Equal(10f, focus.pCurrentEnergy);
			Assert.True(focus.isInFocus);
			Assert.Equal(1, filled);
			Assert.True(player.pHUDStaminaGlow);

			// While in focus it only drains.
			focus.FillFocus(4f);
			focus.UseFocus(3f);
			Assert.Equal(7f, focus.pCurrentEnergy);

			player.gameObject.SetActive(true);
			Engine.Frames(20, 0.1f);
			Assert.Equal(0f, focus.pCurrentEnergy);
			Assert.False(focus.isInFocus);
			Assert.Equal(1, emptied);
			Assert.False(player.pHUDStaminaGlow);

			focus.FillFocus(2f);
			Assert.Equal(2f, focus.pCurrentEnergy);
		}

		[Fact]
		public void PlayerEnergyStaysBetweenZeroAndItsMaximum()
		{
			Engine.NewScene();
			FocusComponent energy = Focus(8f, 0f);
			int changes = 0;
			energy.OnParametersChanged += () => changes++;

			energy.ChangePlayerEnergyByFactor(0.5f);
			Assert.Equal(0.5f, energy.GetEnergyPointToMaxRatio());
			energy.CheatAddEnergy(100f);
			Assert.Equal(8f, energy.pCurrentEnergy);
			Assert.True(energy.IsPlayerEnergyGreaterOrEqualTo(8f));
			energy.ChangePlayerEnergy(-20f);
			Assert.Equal(0f, energy.pCurrentEnergy);
			Assert.True(energy.IsPlayerEnergyZeroOrLess());
			Assert.Equal(3, changes);
		}
	}
}
