using UnityEngine;
using Priterix.AI;
using Xunit;

namespace Priterix.Tests
{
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
