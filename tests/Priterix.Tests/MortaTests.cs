using System.Collections.Generic;
using System.IO;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Morta;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Priterix.Tests
{
	// The map of Morta at home: choosing a place starts its level.
	public class MortaTests
	{
		// Steps frames; gives the game manager's states in the order entered.
		static List<string> Run(int frames)
		{
			List<string> states = new List<string>();
			for (int frame = 0; frame < frames; ++frame)
			{
				EngineLoop.StepFrame();
				foreach (string state in GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames().Split('|'))
				{
					if (state.Trim().Length > 0 && !states.Contains(state.Trim()))
					{
						states.Add(state.Trim());
					}
				}
			}
			return states;
		}

		[Fact]
		public void ChoosingAPlaceOnTheMapStartsItsFirstLevel()
		{
			BootScene scene = Engine.StartAtMorning();
			try
			{
				string morning = GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames();
				Object.FindObjectOfType<MortaPlaceComponent>().Selected();
				List<string> states = Run(120);

				Assert.Contains("Morning", morning);
				// The Morta menu state passes on at once: it sets the started package and asks for its level, whose
				// scene sets up the level and places the run's player.
				Assert.Equal(BootScene.kCaveScene, SceneManager.GetActiveScene().name);
				Assert.Equal(MortaPlacesEnum.Cave, GameManagerComponent.sSingleton.pActiveScenePackage.pActivePlace.pPlace);
				Assert.Contains("Playing state", states);
				Assert.Single(GameManagerComponent.sSingleton.GetPlayers());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The game keeps its package of places; each start plays a copy, whose place goes from level to level
		// until its last, and a place not in the package leaves the active place as it was.
		[Fact]
		public void StartedCopyOfThePackageStepsThroughItsPlaceLevels()
		{
			List<SceneData> scenes = new List<SceneData>
			{
				new SceneData(new Valrarel.Scene() { pSceneName = "Cave 01" }, null),
				new SceneData(new Valrarel.Scene() { pSceneName = "Cave 02" }, null),
			};
			ScenePackage package = ScenePackage.CreateScenePackage(new List<MortaPlaceLevels>
			{
				new MortaPlaceLevels(MortaPlacesEnum.Tutorial, new List<SceneData> { scenes[0] }),
				new MortaPlaceLevels(MortaPlacesEnum.Cave, scenes),
			});

			ScenePackage started = ScenePackage.CreateScenePackage(package);
			started.SetActivePlace(MortaPlacesEnum.Cave);
			Assert.True(started.TryGotoNextLevel());
			Assert.Equal("Cave 02", started.pActivePlace.pActiveLevelScene.pScene.pSceneName);
			Assert.False(started.TryGotoNextLevel());
			started.SetActivePlace(MortaPlacesEnum.WindTemple);

			Assert.Equal(MortaPlacesEnum.Cave, started.pActivePlace.pPlace);
			Assert.Equal(1, started.pActivePlace.pActiveLevelIndex);
			Assert.Equal(0, package.pActivePlaceIndex);
		}
	}
}
