using UnityEngine;
using UnityEngine.SceneManagement;
using Priterix.Boot;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.KeyMaker;
using Priterix.Morta;
using Priterix.Player;
using Xunit;

namespace Priterix.Tests
{
	// A level's run from its start to its exit: the Cave's first level, its finish door's guards, the
	// door that they keep locked, and the way on to the Cave's boss.
	public class LevelRunTests
	{
		static DamageEffect Hit(IDamageOwner owner, float damage)
		{
			return new DamageEffect(owner, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, -1f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1);
		}

		// Steps frames, the given key held at the tenth.
		static void Run(int frames, KeyCode key)
		{
			for (int frame = 0; frame < frames; ++frame)
			{
				Input.SetKey(key, frame == 10);
				EngineLoop.StepFrame();
			}
		}

		[Fact]
		public void CaveLevelsGuardsComeTheirDeathsOpenTheFinishDoorAndItLeadsToTheBoss()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				string level = SceneManager.GetActiveScene().name;
				FinishDoorComponent door = Object.FindObjectOfType<FinishDoorComponent>();
				Charger[] chargers = door.GetComponentsInChildren<Charger>();
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Engine.Teleport(father.transform, door.transform.position);
				Engine.Frames(60);
				foreach (Charger charger in chargers)
				{
					charger.pMainEffectReceiver.ApplyEffect(Hit(father, 100f));
				}
				Engine.Frames(120);
				Charger[] alive = door.GetComponentsInChildren<Charger>();
				Run(300, KeyCode.E);

				Assert.Equal(BootScene.kCaveScene, level);
				Assert.NotNull(door);
				Assert.Equal(2, chargers.Length);
				Assert.Empty(alive);
				Assert.Equal(BootScene.kBossScene, SceneManager.GetActiveScene().name);
				Assert.Contains("Playing state", GameManagerComponent.sSingleton.pGameStateManagerHFSM.pHFSM.GetActiveStateNames());
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// The key maker pass locks the finish door when it puts it in: while one of its guards lives, the father at the
		// door asks it in vain to finish the level.
		[Fact]
		public void FinishDoorStaysLockedWhileAGuardLives()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				FinishDoorComponent door = Object.FindObjectOfType<FinishDoorComponent>();
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Charger[] chargers = door.GetComponentsInChildren<Charger>();
				Engine.Teleport(father.transform, door.transform.position);
				Engine.Frames(60);
				chargers[0].pMainEffectReceiver.ApplyEffect(Hit(father, 100f));
				Engine.Frames(120);
				int alive = door.GetComponentsInChildren<Charger>().Length;
				Run(300, KeyCode.E);

				Assert.Equal(2, chargers.Length);
				Assert.Equal(1, alive);
				Assert.Equal(BootScene.kCaveScene, SceneManager.GetActiveScene().name);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		static string Layout()
		{
			return string.Join(",", System.Array.ConvertAll(Object.FindObjectsOfType<RoomComponent>(), room => room.name + room.transform.position));
		}

		// A second visit of the Cave: the father dies in the first, the session end's home button takes him home, and the
		// Cave again makes a level of its own layout, where the finish door (the pool's same door) is locked again and
		// its guards come again.
		[Fact]
		public void SecondVisitMakesANewLevelWhoseDoorIsLockedAndGuardedAgain()
		{
			BootScene scene = Engine.StartInCave(3);
			try
			{
				FinishDoorComponent first_door = Object.FindObjectOfType<FinishDoorComponent>();
				string first_layout = Layout();
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				father.pMainEffectReceiver.ApplyEffect(Hit(null, 1000f));
				Engine.Frames(120);
				Run(600, KeyCode.E);
				GameFlowInterface.Scenes.Home.GoToMorta(PlayerCharacterEnum.FATHER, MortaPlacesEnum.Cave);
				Engine.Frames(120);
				FinishDoorComponent door = Object.FindObjectOfType<FinishDoorComponent>();
				father = GameManagerComponent.sSingleton.GetPlayers()[0];
				Engine.Teleport(father.transform, door.transform.position);
				Run(300, KeyCode.E);

				Assert.Same(first_door, door);
				Assert.NotEqual(first_layout, Layout());
				Assert.Equal(2, door.GetComponentsInChildren<Charger>().Length);
				Assert.Equal(BootScene.kCaveScene, SceneManager.GetActiveScene().name);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
