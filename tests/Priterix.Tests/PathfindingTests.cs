using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Pathfinding;
using Priterix.AI;
using Priterix.AI.Pathfinding;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Xunit;

namespace Priterix.Tests
{
	// Pathfinding: the Tank grids the level's rooms, enemies' seekers find their way, the seek manager picks targets.
	public class PathfindingTests
	{
		class Target : ISeekable
		{
			readonly SeekableType type_;
			readonly Transform transform_;
			public bool pSeekable = true;

			public Target(SeekableType type, float x)
			{
				type_ = type;
				transform_ = new GameObject(type + " " + x).transform;
				transform_.position = new Vector3(x, 0f, 0f);
			}

			public SeekableType GetSeekableType() { return type_; }
			public bool GetIsSeekableNow() { return pSeekable; }
			public Transform GetMoveTransform() { return transform_; }
			public Transform GetHitTransform() { return transform_; }
			public float GetAgroModifier() { return 1f; }
			public void NotifyBeingTargeted(bool state) { }
		}

		static SeekManagerComponent Manager()
		{
			Engine.NewScene();
			new GameObject("Seek manager").AddComponent<SeekManagerComponent>();
			return SeekManagerComponent.sSingleton;
		}

		// An enemy's pathfinding parts: its seeker, the Tank's agent and the wrapper that keeps its path.
		static TankPathfinderWrapper Enemy(Vector3 position)
		{
			GameObject enemy = new GameObject("Enemy");
			enemy.transform.position = position;
			enemy.AddComponent<Seeker>();
			return Engine.Fill(enemy.AddComponent<TankPathfinderWrapper>(), "pathfinder_", enemy.AddComponent<TankPathfinderAgent>());
		}

		// The level's grid has each room: its walls and the rock in a hall of the Cave are blocked; an enemy's path to a
		// target behind the rock goes around it and ends at the target; one to a target outside every room drops it.
		[Fact]
		public void EnemyPathGoesAroundARockInTheLevelRoom()
		{
			BootScene scene = Engine.StartInCave(14);
			try
			{
				Transform rock_object = System.Array.Find(Object.FindObjectsOfType<BoxCollider2D>(), box => box.name == "Rock").transform;
				RoomComponent room = rock_object.GetComponentInParent<RoomComponent>();
				Vector3 rock = rock_object.position;
				Vector3 start = rock + new Vector3(-4f, 0f, 0f);
				Transform target = new GameObject("Target").transform;
				target.position = rock + new Vector3(4f, 0f, 0f);
				TankPathfinderWrapper enemy = Enemy(start);
				Vector2 waypoint;
				enemy.GetNextWaypoint(start, TankPathfinderWrapper.default_dist_tolerance_, target, null, out waypoint);
				for (int frame = 0; frame < 10 && !enemy.pHasPath; ++frame)
				{
					EngineLoop.StepFrame();
				}

				Assert.True(Tank.sSingleton.pIsLoaded);
				Assert.Equal(18 * 18, Tank.sSingleton.pGraphs[room].nodes.Length);
				Assert.False(Tank.sSingleton.IsWalkable(room, rock));
				Assert.False(Tank.sSingleton.IsWalkable(room, room.transform.TransformPoint(Vector3.zero)));
				Assert.True(Tank.sSingleton.IsWalkable(room, start));
				Assert.True(enemy.pHasPath);
				List<Vector3> path = enemy.pWaypoints;
				Assert.True(Vector2.Distance(path[path.Count - 1], target.position) < 1f);
				float detour = 0f;
				foreach (Vector3 point in path)
				{
					Assert.True(Vector2.Distance(point, rock) > 1f, "waypoint " + point + " in the rock at " + rock);
					detour = Mathf.Max(detour, Mathf.Abs(point.y - rock.y));
				}
				Assert.True(detour > 1f);

				// A new target outside every room is refused at once: the enemy's old path is dropped, not kept pending.
				Transform lost = new GameObject("Lost").transform;
				lost.position = rock + new Vector3(500f, 0f, 0f);
				Assert.False(enemy.GetNextWaypoint(start, TankPathfinderWrapper.default_dist_tolerance_, lost, null, out waypoint));
				Assert.Equal(TankPathSearchResult.Failed, enemy.pCurrentSearchResult);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// A charger of a hall that can't see the father behind the hall's rock follows the Tank's path to him: it nears
		// him, and never goes into the rock.
		[Fact]
		public void ChargerOutOfSightFollowsThePathToTheFatherAroundTheHallsRock()
		{
			BootScene scene = Engine.StartInCave(14);
			try
			{
				Transform rock = System.Array.Find(Object.FindObjectsOfType<BoxCollider2D>(), box => box.name == "Rock").transform;
				Priterix.Enemy.Charger charger = rock.GetComponentInParent<RoomComponent>().GetComponentInChildren<Priterix.Enemy.Charger>();
				Priterix.Player.PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				charger.transform.position = rock.position + new Vector3(-4f, 0f, 0f);
				Engine.Teleport(father.transform, rock.position + new Vector3(4f, 0f, 0f));
				bool followed_path = false;
				bool seen = false;
				float nearest = float.MaxValue;
				for (int frame = 0; frame < 180; ++frame)
				{
					EngineLoop.StepFrame();
					followed_path |= charger.GetComponent<TankPathfinderWrapper>().pHasPath;
					seen |= charger.pEnemySenseComponent.CanSeeTarget();
					nearest = Mathf.Min(nearest, Vector2.Distance(charger.transform.position, father.transform.position));
					Assert.True(Vector2.Distance(charger.transform.position, rock.position) > 1f, "the charger in the rock at " + charger.transform.position);
				}

				Assert.False(seen);
				Assert.True(followed_path);
				Assert.True(nearest < 7f, "nearest " + nearest);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		// Leaving the level unloads the Tank pass: the grids are gone, an answer still on its way is not handed to the
		// enemy, and a new request is refused, so the enemy holds its position.
		[Fact]
		public void LeavingTheLevelDropsItsGridsAndThePathsOnTheWay()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				RoomComponent room = Object.FindObjectOfType<RoomComponent>();
				Vector3 start = room.transform.TransformPoint(new Vector3(4f, 8f, 0f));
				Transform target = new GameObject("Target").transform;
				target.position = room.transform.TransformPoint(new Vector3(8f, 4f, 0f));
				TankPathfinderWrapper enemy = Enemy(start);
				Vector2 waypoint;
				enemy.GetNextWaypoint(start, TankPathfinderWrapper.default_dist_tolerance_, target, null, out waypoint);
				GameFlowInterface.Scenes.GoToHome();
				Engine.Frames(2);

				Assert.False(Tank.sSingleton.pIsLoaded);
				Assert.Empty(Tank.sSingleton.pGraphs);
				Assert.Empty(AstarPath.active.graphs);
				Assert.Equal(TankPathSearchResult.Pending, enemy.pCurrentSearchResult);
				Assert.Null(enemy.pWaypoints);

				Assert.False(enemy.GetNextWaypoint(start, TankPathfinderWrapper.default_dist_tolerance_, enemy.transform, null, out waypoint));
				Assert.Equal(TankPathSearchResult.Failed, enemy.pCurrentSearchResult);
				Assert.Equal((Vector2)start, waypoint);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void SeekerPicksTheNearestValidTargetOfTheAskedTypes()
		{
			SeekManagerComponent manager = Manager();
			Transform enemy = new GameObject("Enemy").transform;
			Target far_player = new Target(SeekableType.Player, 9f);
			Target near_player = new Target(SeekableType.Player, -3f);
			Target nearest_npc = new Target(SeekableType.NPC, 1f);
			Target own_kind = new Target(SeekableType.Enemy, 0.5f);
			manager.AddSeekable(far_player);
			manager.AddSeekable(near_player);
			manager.AddSeekable(nearest_npc);
			manager.AddSeekable(own_kind);
			TargetForSeekComparison nearest = manager.MostNearTargetComparison(enemy);

			Assert.Same(near_player, manager.SelectTarget(new[] { SeekableType.Player }, null, nearest));
			Assert.Same(nearest_npc, manager.SelectTarget(new[] { SeekableType.Player, SeekableType.NPC }, null, nearest));

			near_player.pSeekable = false;
			TargetValidForSeekCheck seekable_now = target => target.GetIsSeekableNow();
			Assert.Same(far_player, manager.SelectTarget(new[] { SeekableType.Player }, seekable_now, nearest));

			manager.RemoveSeekable(far_player);
			Assert.Null(manager.SelectTarget(new[] { SeekableType.Player }, seekable_now, nearest));
		}

		[Fact]
		public void SeekerKeepsTheFirstRegisteredTargetOnATie()
		{
			SeekManagerComponent manager = Manager();
			Transform enemy = new GameObject("Enemy").transform;
			Target first = new Target(SeekableType.Player, 2f);
			Target second = new Target(SeekableType.Player, -2f);
			manager.AddSeekable(first);
			manager.AddSeekable(second);

			Assert.Same(first, manager.SelectTarget(new[] { SeekableType.Player }, null, manager.MostNearTargetComparison(enemy)));
			Assert.Null(manager.SelectTarget(new[] { SeekableType.Enemy }, null, manager.MostNearTargetComparison(enemy)));
		}
	}
}
