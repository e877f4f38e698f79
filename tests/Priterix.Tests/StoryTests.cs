using System.IO;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.Inventory;
using Priterix.King;
using Priterix.Morta;
using Priterix.Player;
using Priterix.SollaDor;
using Priterix.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Priterix.Tests
{
	// Jobs 12, 11 and 1: the main story, a procedural event that SollaDor wakes up when the home enters its initial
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

		// A new game by the keys alone: the father walks the tutorial's path past its checkpoint and relic into its end. At home the den's
		// opening unlocks the Cave and goes on to the morning, which saves the story at its next node; the family is in
		// the den, whose Cave portal is offered at once, and the next start reads the Cave open and the story there.
		[Fact]
		public void NewGameByTheKeysGoesThroughTheTutorialAndTheDenOpeningIntoTheSavedMorning()
		{
			BootScene scene = Start(true);
			try
			{
				Run(700, 250);
				Assert.Contains("Playing state", GameStates());
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers(true)[0];

				Hold(KeyCode.RightArrow, 100);
				Assert.Contains("Block Pass Checkpoint", TutorialManager.sSingleton.pHFSM.pHFSM.GetActiveStateNames());
				Hold(KeyCode.UpArrow, 100);
				Assert.Equal(1, father.pDivineRelicContainer.pRelicCount);
				string relic = father.pDivineRelicContainer.GetDivineRelicGUID(0);
				Assert.Equal(1, InventoryComponent.sSingleton.GetItemCount((InventoryItemHandle)Valrarel.Data.IdentifiableAssetCollectionManagerComponent.sSingleton.GetAsset(relic)));
				Hold(KeyCode.LeftArrow, 100);
				Run(700);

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
