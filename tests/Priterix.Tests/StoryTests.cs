using System.IO;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.King;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.Player;
using Priterix.SollaDor;
using Priterix.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Priterix.Tests
{
	// The main story, a procedural event that SollaDor wakes up when the home enters its initial
	// state, runs a new game from the start screen through the intro into the tutorial.
	public class StoryTests
	{
		// The start program's first scene with the main story's dormant event in SollaDor.
		static BootScene Start(bool new_game)
		{
			Engine.NewScene();
			if (new_game)
			{
				File.Delete(Path.Combine(Application.persistentDataPath, "save.sav"));
			}
			BootScene scene = new BootScene(true);
			scene.Start();
			return scene;
		}

		// Quits, leaving no active story behind for the next start.
		static void Quit(BootScene scene)
		{
			SollaDorComponent.sSingleton.ClearActiveNarratives();
			Engine.Quit(scene);
		}

		// Steps frames, pressing the start screen's key on the given frame.
		static void Run(int frames, int key_frame = -1)
		{
			for (int frame = 0; frame < frames; ++frame)
			{
				Input.SetKey(KeyCode.Mouse0, frame == key_frame);
				EngineLoop.StepFrame();
			}
		}

		// Holds a key down for the given frames, then lets it go.
		static void Hold(KeyCode key, int frames)
		{
			for (int frame = 0; frame < frames; ++frame)
			{
				Input.SetKey(key, true);
				EngineLoop.StepFrame();
			}
			Input.SetKey(key, false);
		}

		static string GameStates()
		{
			return Object.FindObjectOfType<GameManagerHFSM>().pHFSM.GetActiveStateNames();
		}

		static string StoryStates()
		{
			return ((HFSMProceduralEvent)SollaDorComponent.sSingleton.GetActiveNarrative(BootScene.kMainStoryGUID)).pHFSM.pHFSM.GetActiveStateNames();
		}

		[Fact]
		public void NewGameStartScreenKeyPlaysTheIntroIntoTheTutorial()
		{
			BootScene scene = Start(true);
			try
			{
				Run(300, 250);
				Assert.Contains("Fall of Morta", StoryStates());
				Assert.Contains("Cutscene", GameStates());
				Assert.False(ProfileDataComponent.sSingleton.IsPlaceUnlocked(MortaPlacesEnum.Tutorial));

				Run(400);

				Assert.True(ProfileDataComponent.sSingleton.IsPlaceUnlocked(MortaPlacesEnum.Tutorial));
				Assert.Equal(BootScene.kTutorialScene, SceneManager.GetActiveScene().name);
				Assert.Contains("Playing state", GameStates());
			}
			finally
			{
				Quit(scene);
			}
		}

		// The tutorial's end goes home through its session end, which takes the story on to the den's opening; the
		// home's next morning opens the den, unlocks the Cave and leaves the story at the Cave's mission.
		[Fact]
		public void TutorialsSessionEndOpensTheDenAndUnlocksTheCave()
		{
			BootScene scene = Start(true);
			try
			{
				Run(850, 250);
				Assert.False(ProfileDataComponent.sSingleton.IsPlaceUnlocked(MortaPlacesEnum.Cave));

				// The father reaches the tutorial's end, whose finish cutscene ends the level with no session end window.
				GameManagerComponent.sSingleton.GetPlayers(true)[0].transform.position = System.Array.Find(Object.FindObjectsOfType<Transform>(), zone => zone.name == "Tutorial end zone").position;
				Run(1000);

				Assert.Contains("Cave", StoryStates());
				Assert.True(ProfileDataComponent.sSingleton.IsPlaceUnlocked(MortaPlacesEnum.Cave));
			}
			finally
			{
				Quit(scene);
			}
		}

		// The README's new-game keys: each key, held from its first frame to its last, counted from the start.
		static readonly (KeyCode key, int from, int to)[] kNewGameKeys = { (KeyCode.Mouse0, 250, 250), (KeyCode.RightArrow, 760, 775),
			(KeyCode.UpArrow, 776, 778), (KeyCode.Mouse0, 790, 790), (KeyCode.Mouse0, 865, 865), (KeyCode.Mouse0, 940, 940),
			(KeyCode.RightArrow, 1065, 1110), (KeyCode.Mouse0, 1240, 1240), (KeyCode.Mouse0, 1275, 1275), (KeyCode.Mouse0, 1310, 1310),
			(KeyCode.Mouse0, 1345, 1345), (KeyCode.Mouse0, 1380, 1380), (KeyCode.Mouse0, 1415, 1415), (KeyCode.Mouse0, 1450, 1450),
			(KeyCode.Mouse0, 1485, 1485), (KeyCode.Mouse0, 1520, 1520), (KeyCode.Mouse0, 1555, 1555), (KeyCode.Mouse0, 1590, 1590),
			(KeyCode.Mouse0, 1625, 1625), (KeyCode.Mouse0, 1660, 1660), (KeyCode.UpArrow, 1785, 1836), (KeyCode.RightArrow, 1840, 1850),
			(KeyCode.E, 1860, 1860), (KeyCode.DownArrow, 1870, 1920), (KeyCode.RightArrow, 1925, 1955), (KeyCode.RightArrow, 2050, 2073),
			(KeyCode.RightArrow, 2076, 2091), (KeyCode.S, 2081, 2081), (KeyCode.UpArrow, 2151, 2191), (KeyCode.Mouse0, 2196, 2196),
			(KeyCode.Mouse0, 2271, 2271), (KeyCode.Mouse0, 2346, 2346), (KeyCode.UpArrow, 2408, 2416), (KeyCode.S, 2408, 2408),
			(KeyCode.E, 2476, 2476), (KeyCode.LeftArrow, 2491, 2524), (KeyCode.E, 2531, 2531), (KeyCode.DownArrow, 2541, 2605),
			(KeyCode.E, 2605, 2605), (KeyCode.UpArrow, 2611, 2676), (KeyCode.E, 2686, 2686), (KeyCode.LeftArrow, 2757, 2772),
			(KeyCode.A, 2777, 2777), (KeyCode.LeftArrow, 2787, 2803), (KeyCode.G, 2812, 2812), (KeyCode.LeftArrow, 2822, 2871) };

		// Steps the frames up to the given one, holding the new game's keys on theirs; the elite claw's fight aims left of
		// the father, at the mouse's pixel.
		static void PlayNewGame(ref int frame, int to)
		{
			for (; frame < to; ++frame)
			{
				Input.mousePosition = frame < 1240 ? Vector3.zero : frame < 2196 ? new Vector3(1000f, 700f) : new Vector3(700f, 560f);
				foreach (KeyCode key in new[] { KeyCode.Mouse0, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.S, KeyCode.E, KeyCode.A, KeyCode.G })
				{
					int now = frame;
					Input.SetKey(key, System.Array.Exists(kNewGameKeys, held => held.key == key && held.from <= now && now <= held.to));
				}
				EngineLoop.StepFrame();
			}
		}

		// A new game by the keys alone: the father walks the tutorial's path, each step's popup showing at its sign and
		// hidden once he does it (he kills the spawner's dark claw, the block pass's claws and their wave, uses its beacon,
		// kills the elite claw, takes the rune, speaks to the deer, takes the elite claw's soul and prays at the shrine with it, gathers and uses the relic), the
		// paths unblocking one by one, into its end. At home the
		// den's opening unlocks the Cave and goes on to the morning, which saves the story at its next node; the family is
		// in the den, whose Cave portal is offered at once, and the next start reads the Cave open and the story there.
		[Fact]
		public void NewGameByTheKeysGoesThroughTheTutorialAndTheDenOpeningIntoTheSavedMorning()
		{
			// Seeded as the start program's --seed 1 does, so that the block pass's fight comes out the same.
			Random.InitState(1);
			BootScene scene = Start(true);
			try
			{
				int frame = 0;
				PlayNewGame(ref frame, 1000);
				Assert.Contains("Paths unblocked 1", TutorialManager.sSingleton.pHFSM.pHFSM.GetActiveStateNames());
				// The block pass: its claws and their wave dead, the beacon used, the cleansing cutscene took the block away.
				PlayNewGame(ref frame, 2050);
				Assert.False(BootScene.Get<Transform>(Object.FindObjectOfType<TutorialBlockPathEventComponent>(), "block_").gameObject.activeSelf);
				PlayNewGame(ref frame, 2400);
				Assert.Contains("Idle| Paths unblocked 3| Block Pass Checkpoint", TutorialManager.sSingleton.pHFSM.pHFSM.GetActiveStateNames());
				// The shrine wants a soul: he takes the one that the elite claw dropped, in the shrine's step.
				PlayNewGame(ref frame, 2680);
				Assert.Contains("Shrine Tutorial", TutorialManager.sSingleton.pHFSM.pHFSM.GetActiveStateNames());
				Assert.Equal(1, InventoryComponent.sSingleton.GetItemCount(LootStaticDataContainer.sSingleton.GetSoulInventoryAsset()));
				PlayNewGame(ref frame, 2826);
				Assert.Contains("Idle| Paths unblocked 7", TutorialManager.sSingleton.pHFSM.pHFSM.GetActiveStateNames());
				PlayNewGame(ref frame, 3516);

				Assert.Contains("Morning", GameStates());
				Assert.Contains("Cave", StoryStates());
				Assert.True(ProfileDataComponent.sSingleton.IsPlaceUnlocked(MortaPlacesEnum.Cave));
				Hold(KeyCode.RightArrow, 1);
				Run(90);
				Hold(KeyCode.E, 1);
				Run(90);
				Assert.Contains("Character select menu visible", GameStates());
				Quit(scene);

				scene = Start(false);
				Run(10);

				Assert.True(ProfileDataComponent.sSingleton.IsPlaceUnlocked(MortaPlacesEnum.Cave));
				Assert.Contains("Cave", StoryStates());
			}
			finally
			{
				// As a new game does, clearing the save drops the tutorial's last checkpoint too.
				GameManagerComponent.sSingleton.ClearSaveDataGame(true, SaveClearMode.Delete);
				Input.mousePosition = Vector3.zero;
				Quit(scene);
			}
		}

		// The game's save holds the active story with its state: the next start takes the story up where it was, and
		// the home's initial state wakes no second one.
		[Fact]
		public void SavedStoryGoesOnFromItsStateAtTheNextStart()
		{
			BootScene first = Start(true);
			try
			{
				Run(10);
				((HFSMProceduralEvent)SollaDorComponent.sSingleton.GetActiveNarrative(BootScene.kMainStoryGUID)).GotoNextState();
				GameManagerComponent.sSingleton.Save();
			}
			finally
			{
				Quit(first);
			}

			BootScene second = Start(false);
			try
			{
				Run(10);

				Assert.Single(SollaDorComponent.sSingleton.GetActiveNarratives(BootScene.kMainStoryGUID));
				Assert.Contains("Den Opening", StoryStates());
			}
			finally
			{
				Quit(second);
			}
		}
	}
}
