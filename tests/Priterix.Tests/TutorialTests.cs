using Priterix.Boot;
using Priterix.DivineRelic;
using Priterix.GameManager;
using Priterix.Morta;
using Priterix.Player;
using Priterix.Tutorial;
using Priterix.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Priterix.Tests
{
	// The tutorial: its manager starts its HFSM once the tutorial's level is set up, and the HFSM runs the
	// intro, the checkpoints and the popups as the father goes.
	public class TutorialTests
	{
		// Quits as a new game does: clearing the save also drops the tutorial's last checkpoint.
		static void Quit(BootScene scene)
		{
			GameManagerComponent.sSingleton.ClearSaveDataGame(true, SaveClearMode.Delete);
			Engine.Quit(scene);
		}

		// Goes to the tutorial from home as the story's first node does.
		static void GoToTutorial()
		{
			GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Tutorial);
			Engine.Frames(30);
		}

		static string States()
		{
			return TutorialManager.sSingleton.pHFSM.pHFSM.GetActiveStateNames();
		}

		static PlayerBase Father()
		{
			return GameManagerComponent.sSingleton.GetPlayers(true)[0];
		}

		static Vector3 StartCheckpointSpawn()
		{
			return System.Array.Find(Object.FindObjectsOfType<Transform>(), spawn => spawn.name == "Start checkpoint spawn").position;
		}

		[Fact]
		public void TutorialPlaysItsIntroThenTheFatherReachesItsFirstCheckpointAndPopup()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				GoToTutorial();

				Assert.Equal(BootScene.kTutorialScene, SceneManager.GetActiveScene().name);
				Assert.Contains("No Checkpoint", States());
				Assert.Contains("All paths blocked", States());
				Assert.False(Father().gameObject.activeSelf);
				DivineRelicBase relic = Object.FindObjectOfType<DivineRelicBase>();
				Assert.NotNull(relic);
				Assert.False(relic.pShowText);

				// The intro leaves the father on the start checkpoint, which puts him at its spawn, on the move sign.
				Engine.Frames(150);
				Assert.Contains("Start Checkpoint", States());
				Assert.DoesNotContain("No Checkpoint", States());
				Assert.True(Father().gameObject.activeSelf);
				Assert.Equal(StartCheckpointSpawn(), Father().transform.position);
				Assert.Contains("Move Tutorial", States());
				Assert.Equal("Move with the arrow keys", BootScene.Get<Text>(TutorialPopupWindowComponent.sSingleton, "text_").text);
			}
			finally
			{
				Quit(scene);
			}
		}

		// Once a checkpoint is reached, a restarted level (the father died) takes the tutorial up again from it: no
		// intro, the father at the checkpoint's spawn.
		[Fact]
		public void RestartedTutorialGoesOnFromItsLastCheckpoint()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				GoToTutorial();
				Engine.Frames(150);
				Assert.Contains("Start Checkpoint", States());

				GameFlowInterface.Scenes.Playing.RestartLevel();
				Engine.Frames(30);

				Assert.Contains("Start Checkpoint", States());
				Assert.DoesNotContain("No Checkpoint", States());
				Assert.True(Father().gameObject.activeSelf);
				// The last run's father, gone at the end of the restart's frame, pushes the new one a little off it.
				Assert.InRange(Vector2.Distance(StartCheckpointSpawn(), Father().transform.position), 0f, 0.5f);
			}
			finally
			{
				Quit(scene);
			}
		}

		// The father walking into the tutorial's end plays its cutscene and fight, after which the finish cutscene ends the
		// level with no session end window: the game goes home and the tutorial's HFSM unloads.
		[Fact]
		public void FatherReachingTheTutorialsEndFinishesTheLevel()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				GoToTutorial();
				Engine.Frames(150);
				TutorialManager manager = TutorialManager.sSingleton;

				Father().transform.position = System.Array.Find(Object.FindObjectsOfType<Transform>(), zone => zone.name == "Tutorial end zone").position;
				Engine.Frames(400);

				Assert.Contains("Unloading", manager.pHFSM.pHFSM.GetActiveStateNames());
				Assert.Equal(BootScene.kHomeScene, SceneManager.GetActiveScene().name);
			}
			finally
			{
				Quit(scene);
			}
		}
	}
}
