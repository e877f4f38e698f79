using System.Collections.Generic;
using UnityEngine;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.GameManager;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.Player;
using Priterix.SollaDor;
using UnityEngine.SceneManagement;
using Xunit;

namespace Priterix.Tests
{
	// The procedural events that the game's data holds dormant, woken by SollaDor when a run meets their
	// conditions, and run by their own code to their end.
	public class LevelEventTests
	{
		static ProceduralEventBase Active(string guid)
		{
			return SollaDorComponent.sSingleton.GetActiveNarrative(guid);
		}

		// The father takes a blow beyond his health.
		static void Die()
		{
			PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
			father.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 100f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
		}

		// A run of the Cave that ends in the father's death, and the session end's home button (E) back home, where the
		// day passes into the next morning.
		static void RunAndGoHome()
		{
			GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, Priterix.Morta.MortaPlacesEnum.Cave);
			Engine.Frames(120);
			GoHome();
		}

		// The father dies in the level, and the session end's home button (E) takes him home.
		static void GoHome()
		{
			Die();
			Engine.Frames(120);
			for (int frame = 0; frame < 400; ++frame)
			{
				Input.SetKey(KeyCode.E, frame == 10);
				EngineLoop.StepFrame();
			}
		}

		static string States()
		{
			return GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames();
		}

		// The home event wakes before the home is loaded and keeps the home busy; leaving home for a run unloads it. Back
		// home, it wakes again and plays its sequence when the day turns to night, then frees the home, leaves SollaDor
		// with its sequence's save record and asks for the morning; the record keeps it from waking at the next return.
		[Fact]
		public void HomeEventPlaysItsSequenceAtNightfallAfterARunAndOnlyOnce()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				bool at_morning = Active(BootScene.kHomeEventGUID) != null && ProfileDataComponent.sSingleton.pIsHomeBusy;
				RunAndGoHome();
				string after_run = States();
				bool busy_after = ProfileDataComponent.sSingleton.pIsHomeBusy;
				RunAndGoHome();

				Assert.True(at_morning);
				Assert.Contains("Morning", after_run);
				Assert.False(busy_after);
				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName(BootScene.kHomeEventSequenceGUID));
				Assert.Contains("Morning", States());
				Assert.Null(Active(BootScene.kHomeEventGUID));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// A procedural level's design parameters as a floor's level holds them: its place, labels and spare rooms.
		static LevelDesignParameters Level(MortaPlacesEnum place, LevelLabelEnum label, int spare_rooms)
		{
			LevelDesignParameters parameters = Engine.Fill(new LevelDesignParameters(), "mode_", LevelDesignModeEnum.Procedural);
			Engine.Fill(Engine.Fill(parameters, "labels_", new List<LevelLabelEnum> { label }), "procedural_parameters_", new ProceduralLevelDesignParameters());
			parameters.pFloorData = Engine.Fill(ScriptableObject.CreateInstance<FloorDataAsset>(), "place_", place);
			parameters.pProceduralParameters.pSupportedAdditionalRoomCount = spare_rooms;
			return parameters;
		}

		// Whether the making of such a level wakes the slaves, as the narration manager tells the dormant events.
		static bool WakesSlaves(LevelDesignParameters parameters)
		{
			ProceduralEventStaticDataContainer.sSingleton.DormantNotifyCreatingMatrix(parameters, null, null);
			bool woken = Active(BootScene.kUnchainingSlavesGUID) != null;
			SollaDorComponent.sSingleton.ClearActiveNarratives();
			return woken;
		}

		// The slaves' activation, from the start program's data: a Cave level labelled for narrative events with a spare
		// room wakes them; another place, another label or no spare room doesn't, nor does a save record of theirs.
		[Fact]
		public void SlavesWakeOnlyInACaveNarrativeLevelWithASpareRoomWhileUnrecorded()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Assert.True(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.NarrativeEvent, 1)));
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Tutorial, LevelLabelEnum.NarrativeEvent, 1)));
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.GamePlayEvent, 1)));
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.NarrativeEvent, 0)));
				Priterix.Utilities.ProceduralNarrativeUtility.CreateProceduralNarrativeSaveRecord(BootScene.kUnchainingSlavesGUID);
				Assert.False(WakesSlaves(Level(MortaPlacesEnum.Cave, LevelLabelEnum.NarrativeEvent, 1)));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// Over the visits of the Cave (each on a seeded engine, the father dying and going home after each), until a level
		// holds the in-level cutscene loader of the given sequence.
		static Priterix.Utilities.InGameCutsceneLoaderComponent VisitCaveUntil(string sequence)
		{
			return VisitCaveUntil(() => Loader(sequence));
		}

		static T VisitCaveUntil<T>(System.Func<T> find) where T : class
		{
			T found = null;
			for (int visit = 0; visit < 10 && found == null; ++visit)
			{
				Random.InitState(visit);
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				found = find();
				if (found == null)
				{
					GoHome();
				}
			}
			return found;
		}

		// The active states of an event run by its HFSM, none once it has left SollaDor.
		static string EventStates(string guid)
		{
			HFSMProceduralEvent procedural_event = Active(guid) as HFSMProceduralEvent;
			return procedural_event == null ? string.Empty : procedural_event.pHFSM.pHFSM.GetActiveStateNames();
		}

		// The father steps out of the reach of what stands at the position and back into it, and interacts with it (E).
		static void Interact(Transform father, Vector3 position)
		{
			Engine.Teleport(father, position + new Vector3(0f, -6f, 0f));
			Engine.Frames(5);
			Engine.Teleport(father, position);
			Engine.Frames(5);
			for (int frame = 0; frame < 120; ++frame)
			{
				Input.SetKey(KeyCode.E, frame == 0);
				EngineLoop.StepFrame();
			}
		}

		// The Cave's level is labelled for narrative events with a spare room: over the visits of the Cave the slaves wake
		// and take the room. The father walks into their cutscene's trigger, the cutscene plays and their fight begins, a
		// spear soldier's blow hurting him; the ghost and the spear soldiers dead, the old slave's interactible (E) unchains them: the event is done, leaves
		// its save record and unloads, and doesn't wake again.
		[Fact]
		public void SlavesPlayTheirCutsceneFightAndDoneInTheCave()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Priterix.Utilities.InGameCutsceneLoaderComponent loader = VisitCaveUntil("Unchaining slaves");
				Assert.NotNull(loader);
				Assert.Contains("Cutscene", EventStates(BootScene.kUnchainingSlavesGUID));
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Engine.Teleport(father.transform, loader.transform.position + new Vector3(9f, -2f, 0f));
				for (int frame = 0; frame < 600 && !EventStates(BootScene.kUnchainingSlavesGUID).Contains("Fight"); ++frame)
				{
					EngineLoop.StepFrame();
				}
				Assert.Contains("Fight", EventStates(BootScene.kUnchainingSlavesGUID));
				UnchainingSlavesReplacement slaves = Object.FindObjectOfType<UnchainingSlavesReplacement>();
				Priterix.Enemy.EnemyBase[] enemies = slaves.GetComponentsInChildren<Priterix.Enemy.EnemyBase>();
				Assert.Equal(3, enemies.Length);
				// He first lets them come: a spear soldier's thrust or thrown spear hurts him.
				List<object> hurt_by = new List<object>();
				father.pHealth.OnHit += (owner, effect, amount) => hurt_by.Add(effect.GetOwner());
				for (int frame = 0; frame < 900 && !hurt_by.Exists(owner => owner is Priterix.Enemy.SpearSoldier); ++frame)
				{
					EngineLoop.StepFrame();
				}
				Assert.Contains(hurt_by, owner => owner is Priterix.Enemy.SpearSoldier);
				// The father swings his sword (Mouse0) as they come at him, until they are dead.
				// The ghost (a charger) ends dead, a spear soldier in the throw of its corpse.
				System.Predicate<Priterix.Enemy.EnemyBase> dead = enemy => enemy.pHFSM.pHFSM.GetActiveStateNames().Contains("Dead") || enemy.pHFSM.pHFSM.GetActiveStateNames().Contains("Corps Throw");
				for (int frame = 0; frame < 1800 && !System.Array.TrueForAll(enemies, dead); ++frame)
				{
					Input.SetKey(KeyCode.Mouse0, frame % 25 == 0);
					EngineLoop.StepFrame();
				}
				Input.SetKey(KeyCode.Mouse0, false);
				Assert.All(enemies, enemy => Assert.True(dead(enemy)));
				Assert.Equal(2, System.Array.FindAll(enemies, enemy => enemy is Priterix.Enemy.SpearSoldier).Length);
				Engine.Frames(150);
				Interact(father.transform, slaves.transform.position);

				Assert.Null(Active(BootScene.kUnchainingSlavesGUID));
				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName(BootScene.kUnchainingSlavesGUID));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}
	

		// Over the visits of the Cave the kid escort takes the level's room and plays its cutscene, then waits for a later
		// Cave level, where its escort adds a branch of two rooms: the father walks into the kid's cutscene and starts his
		// escort (E), unless told not to. Gives the kid's event, the escort's cutscene loader and the kid.
		static Priterix.AI.EscorteeComponent StartKidEscort(out HFSMProceduralEvent kid, out Priterix.Utilities.InGameCutsceneLoaderComponent escort, bool start = true)
		{
			kid = null;
			escort = null;
			PlayerBase father = null;
			bool cutscene_then_escort = false;
			for (int visit = 0; visit < 12 && escort == null; ++visit)
			{
				Random.InitState(visit);
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				kid = Active("Kid escort") as HFSMProceduralEvent;
				father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Priterix.Utilities.InGameCutsceneLoaderComponent finding = Loader("Kid escort Finding_Amir_in_leve_sequence");
				if (finding != null)
				{
					Engine.Teleport(father.transform, finding.transform.position + new Vector3(0.69f, -6.53f, 0f));
					Engine.Frames(600);
					cutscene_then_escort = kid.pHFSM.pHFSM.GetActiveStateNames().Contains("Ostollab is Broken");
				}
				escort = cutscene_then_escort ? Loader("Kid escort Ostollab_is_Broken_ostollab_sequence") : null;
				if (escort == null)
				{
					GoHome();
				}
			}
			Assert.NotNull(escort);
			Engine.Teleport(father.transform, escort.transform.position + new Vector3(3f, -2.3f, 0f));
			for (int frame = 0; frame < 600 && Object.FindObjectOfType<Priterix.AI.EscorteeComponent>() == null; ++frame)
			{
				EngineLoop.StepFrame();
			}
			Engine.Frames(150);
			Priterix.AI.EscorteeComponent amir = Object.FindObjectOfType<Priterix.AI.EscorteeComponent>();
			if (!start)
			{
				return amir;
			}
			Engine.Teleport(father.transform, amir.transform.position + new Vector3(-1f, 0f, 0f));
			Input.SetKey(KeyCode.E, true);
			EngineLoop.StepFrame();
			Input.SetKey(KeyCode.E, false);
			return amir;
		}

		// The kid escort, started: the father keeps by the kid; the kid walks to his three targets, each target's wave
		// charger dies, and the victory cutscene leads on to the broken cart.
		[Fact]
		public void KidEscortPlaysItsCutsceneThenTheEscortToItsEnd()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				HFSMProceduralEvent kid;
				Priterix.Utilities.InGameCutsceneLoaderComponent escort;
				Priterix.AI.EscorteeComponent amir = StartKidEscort(out kid, out escort);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				// The kid's mark on the Cave level's minimap follows him as he walks.
				Engine.Frames(10);
				Priterix.LevelGeneration.Link.MinimapGizmoComponent mark = System.Array.Find(Object.FindObjectsOfType<Priterix.LevelGeneration.Link.MinimapGizmoComponent>(), gizmo => gizmo.name == "Escortee");
				Assert.Equal((Vector2)amir.transform.position, mark.pRectTransform.anchoredPosition);
				// The father keeps by the kid; each charger of the targets' waves falls to a blow beyond its health.
				int waves = 0;
				for (int frame = 0; frame < 3000 && !kid.pHFSM.pHFSM.GetActiveStateNames().Contains("Broken Cart"); ++frame)
				{
					if (frame % 30 == 0 && amir.gameObject.activeInHierarchy)
					{
						Engine.Teleport(father.transform, amir.transform.position + new Vector3(-1f, -1f, 0f));
					}
					foreach (Priterix.Enemy.EnemyBase enemy in Object.FindObjectsOfType<Priterix.Enemy.EnemyBase>())
					{
						if (enemy.transform.parent != null && enemy.transform.parent.GetComponent<EscortTestStarter>() != null && !enemy.pHFSM.pHFSM.GetActiveStateNames().Contains("Die") && !enemy.pHFSM.pHFSM.GetActiveStateNames().Contains("Dead"))
						{
							++waves;
							enemy.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, 1000f, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1));
						}
					}
					EngineLoop.StepFrame();
				}

				Assert.Equal(3, waves);
				Assert.Contains("Broken Cart in Level", kid.pHFSM.pHFSM.GetActiveStateNames());
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// The kid, started on his escort or not yet, dies of a blow beyond his health: the doors of the escort's first
		// room, locked at its cutscene's end, are unlocked, and the event does not go on to the broken cart.
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void KidEscortUnlocksTheFirstRoomsDoorsWhenTheKidDies(bool started)
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				HFSMProceduralEvent kid;
				Priterix.Utilities.InGameCutsceneLoaderComponent escort;
				Priterix.AI.EscorteeComponent amir = StartKidEscort(out kid, out escort, started);
				List<Priterix.LevelGeneration.KeyMaker.DoorComponentBase> doors = Priterix.Utilities.Architect.GetRoomDoors(escort.GetComponentInParent<RoomComponent>().pTileContainerID);
				Assert.Contains(doors, door => door.pIsLocked);
				amir.pMainEffectReceiver.ApplyEffect(new DamageEffect(null, DamageTypesEnum.Physical, 1000f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1));
				Engine.Frames(10);

				Assert.All(doors, door => Assert.False(door.pIsLocked));
				Assert.DoesNotContain("Broken Cart in Level", kid.pHFSM.pHFSM.GetActiveStateNames());
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// The level's item whose name begins so.
		static Priterix.Inventory.InventoryItemComponent Item(string name)
		{
			return System.Array.Find(Object.FindObjectsOfType<Priterix.Inventory.InventoryItemComponent>(), item => item.name.StartsWith(name));
		}

		// The father, put on the item, takes it (E).
		static void Take(Component item)
		{
			Engine.Teleport(GameManagerComponent.sSingleton.GetPlayers()[0].transform, item.transform.position);
			for (int frame = 0; frame < 10; ++frame)
			{
				Input.SetKey(KeyCode.E, frame == 5);
				EngineLoop.StepFrame();
			}
		}

		// Over the visits of the Cave the pet finding takes the level's spare room. The father walks into its cutscene's
		// trigger; after the cutscene its replacement's spawner brings the dark claws and the waves of dark claws, which
		// he kills with his sword; the waves over, the saving cutscene plays where the cub was and saves it ("You saved the
		// cub"). Back home after his death, the cub's home cutscene plays at nightfall and the medicine quest begins; in a
		// later visit the father takes the medicine's plant (E), whose finding plays its narration line; in the next, the
		// last plant's miniboss comes after its cutscene and dies to his swings, and he takes the last plant; in the next,
		// the wood and nails, and back home the event is done and unloaded.
		[Fact]
		public void PetFindingFightsForTheCubSavesItAndGoesOnAtHome()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Priterix.Utilities.InGameCutsceneLoaderComponent loader = VisitCaveUntil("Pet finding find_cub_sequence");
				Assert.NotNull(loader);
				Assert.Contains("Finding cub in level", EventStates("Pet finding"));
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Engine.Teleport(father.transform, loader.transform.position + new Vector3(1f, -4f, 0f));
				for (int frame = 0; frame < 600 && !EventStates("Pet finding").Contains("Fight"); ++frame)
				{
					EngineLoop.StepFrame();
				}
				Assert.Contains("Fight", EventStates("Pet finding"));
				Assert.Equal(2, Object.FindObjectOfType<PetFindingEnemySpawner>().GetComponentsInChildren<Priterix.Enemy.DarkClaw>().Length);
				for (int frame = 0; frame < 2400 && EventStates("Pet finding").Contains("Fight"); ++frame)
				{
					Input.SetKey(KeyCode.Mouse0, frame % 25 == 0);
					EngineLoop.StepFrame();
				}
				Input.SetKey(KeyCode.Mouse0, false);
				Assert.Contains("Cub needs medicine cutscene", EventStates("Pet finding"));
				Assert.Equal("You saved the cub", BootScene.Get<UnityEngine.UI.Text>(Priterix.UI.ScreenTextHUDComponent.sSingleton, "title_text_").text);
				GoHome();
				Assert.Contains("Find items to save the cub", EventStates("Pet finding"));
				Assert.Contains("Morning", States());
				Priterix.Inventory.InventoryItemComponent plant = VisitCaveUntil(() => Item("Medical plant"));
				Take(plant);
				Assert.Contains("Last Medicine Item", EventStates("Pet finding"));
				Assert.Equal(FMODEvents.Story.Procedural_Events.Pet_Finding.Narrations.Pet_Finding_Generice_Mushroom, BootScene.Get<FMODUnity.StudioEventEmitter>(Priterix.Sound.NarrationVoiceManagerComponent.sSingleton, "emiter_").Event);
				GoHome();
				Priterix.Utilities.InGameCutsceneLoaderComponent guard = VisitCaveUntil(() => System.Array.Find(Object.FindObjectsOfType<Priterix.Utilities.InGameCutsceneLoaderComponent>(), item => item.name == "Miniboss cutscene loader"));
				Assert.NotNull(guard);
				Engine.Teleport(GameManagerComponent.sSingleton.GetPlayers()[0].transform, guard.transform.position);
				Priterix.Enemy.Charger miniboss = null;
				for (int frame = 0; frame < 600 && miniboss == null; ++frame)
				{
					EngineLoop.StepFrame();
					miniboss = System.Array.Find(Object.FindObjectsOfType<Priterix.Enemy.Charger>(), charger => Vector2.Distance(charger.transform.position, guard.transform.position) < 1f);
				}
				Assert.NotNull(miniboss);
				for (int frame = 0; frame < 900 && miniboss.pIsAlive; ++frame)
				{
					Input.SetKey(KeyCode.Mouse0, frame % 25 == 0);
					EngineLoop.StepFrame();
				}
				Input.SetKey(KeyCode.Mouse0, false);
				Assert.False(miniboss.pIsAlive);
				Engine.Frames(120);
				Priterix.Inventory.InventoryItemComponent last_plant = Item("Last medical plant");
				Take(last_plant);
				Assert.Contains("Cub healed home cutscene", EventStates("Pet finding"));
				GoHome();
				Assert.Contains("Find items to build the nest", EventStates("Pet finding"));
				Priterix.Inventory.InventoryItemComponent wood = VisitCaveUntil(() => Item("Wood and nails"));
				Take(wood);
				Assert.Contains("All nest items found home cutscene", EventStates("Pet finding"));
				GoHome();
				Assert.Null(Active("Pet finding"));
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		// Over the visits of the Cave the cart defense takes the level's room. The father walks into its cutscene's
		// trigger; after the cutscene the champion masher and the two archers beset the refugees; they dead, he walks into
		// the old man's reach and talks to him (E): the stand-up's end gives the reward (100 XP, the gift lying in the
		// level, the room's doors unlocked) and the event is done, leaves its save record and unloads; the gift taken
		// tells of itself on the screen.
		[Fact]
		public void CartDefenseWonGivesTheOldMansRewardAtTheEndOfHisStandUp()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				Priterix.Utilities.InGameCutsceneLoaderComponent loader = VisitCaveUntil("Refugees cart defense cutscene_sequence");
				Assert.NotNull(loader);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Engine.Teleport(father.transform, loader.transform.position + new Vector3(9f, -2f, 0f));
				for (int frame = 0; frame < 600 && !EventStates("Refugees cart defense").Contains("Fight"); ++frame)
				{
					EngineLoop.StepFrame();
				}
				Assert.Contains("Fight", EventStates("Refugees cart defense"));
				RefugeesDefenseReplacement refugees = Object.FindObjectOfType<RefugeesDefenseReplacement>();
				Priterix.Enemy.EnemyBase[] goblins = refugees.GetComponentsInChildren<Priterix.Enemy.EnemyBase>();
				Assert.Equal(3, goblins.Length);
				foreach (Priterix.Enemy.EnemyBase goblin in goblins)
				{
					goblin.pMainEffectReceiver.ApplyEffect(new DamageEffect(father, DamageTypesEnum.Physical, 1000f, null, Vector2.right, 0f, -1f, false, 1f, 0, false, false, DamageRangeEnum.Melee, 0f, -1), false);
				}
				Engine.Frames(60);
				Priterix.LevelGeneration.KeyMaker.DoorComponentBase[] doors = System.Array.FindAll(Object.FindObjectsOfType<Priterix.LevelGeneration.KeyMaker.DoorComponentBase>(), door => door.pIsLocked);
				Assert.NotEmpty(doors);
				float xp = Priterix.Stat.StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, Priterix.Stat.StatEnum.XP).GetValue();
				Transform old_man = BootScene.Get<Priterix.Utilities.InGameInteractibleComponent>(refugees, "interactible_component_").transform;
				Interact(father.transform, old_man.position);

				Assert.Null(Active("Refugees cart defense"));
				Assert.NotNull(ProfileDataComponent.sSingleton.pDB.QueryByName("Refugees cart defense"));
				Assert.Equal(xp + 100f, Priterix.Stat.StatStaticDataContainer.sSingleton.GetPlayerStat(PlayerCharacterEnum.FATHER, Priterix.Stat.StatEnum.XP).GetValue());
				Assert.All(doors, door => Assert.False(door.pIsLocked));
				Priterix.Inventory.InventoryItemComponent gift = Item("Refugees' gift");
				Assert.Equal((Vector2)BootScene.Get<Transform>(refugees, "gift_position_").position, (Vector2)gift.transform.position);
				// The goblins' drops lie about him too: each E takes one thing.
				UnityEngine.UI.Text title = BootScene.Get<UnityEngine.UI.Text>(Priterix.UI.ScreenTextHUDComponent.sSingleton, "title_text_");
				for (int frame = 0; frame < 60 && title.text != "You recieved a gift"; ++frame)
				{
					Input.SetKey(KeyCode.E, frame % 6 == 5);
					EngineLoop.StepFrame();
				}
				Input.SetKey(KeyCode.E, false);
				Assert.Equal("You recieved a gift", title.text);
			}
			finally
			{
				SollaDorComponent.sSingleton.ClearActiveNarratives();
				Engine.Quit(scene);
			}
		}

		static Priterix.Utilities.InGameCutsceneLoaderComponent Loader(string sequence)
		{
			foreach (Priterix.Utilities.InGameCutsceneLoaderComponent loader in Object.FindObjectsOfType<Priterix.Utilities.InGameCutsceneLoaderComponent>())
			{
				if (loader.pData != null && loader.pData.pSequenceAsset != null && loader.pData.pSequenceAsset.name == sequence)
				{
					return loader;
				}
			}
			return null;
		}
	}
}
