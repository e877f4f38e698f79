/*
 * Tests the time-scale stack: pushed handles set scales per TimeType, with a non-absolute handle
 * multiplying what lies below and an absolute one ending the walk. The manager pauses by pushing
 * an absolute all-zero handle. Build assembles the pieces, and the tests step frames and then read
 * the top-level Time class's clocks.
 */
using System.Collections.Generic;
using Priterix.TimeScale;
using UnityEngine;
using Valrarel.Events;
using Xunit;

namespace Priterix.Tests
{
	public class TimeScaleTests
	{
		// The managers' time scale part, as the boot scene builds it: a default handle at the stack's bottom and a pause handle.
		static TimeScaleManagerComponent Build()
		{
			GameObject managers = new GameObject("Managers");
			GameObject time_scale = new GameObject("Time scale");
			time_scale.transform.SetParent(managers.transform);
			TimeScaleHandle default_handle = time_scale.AddComponent<TimeScaleHandle>();
			List<TimeHandleData> stopped = new List<TimeHandleData>();
			// global:: picks the top-level Time class, whose pTypes lists every clock, rather than
			// UnityEngine.Time.
			foreach (TimeType type in global::Time.pTypes)
			{
				stopped.Add(new TimeHandleData(type, 0f));
			}
			// The pause handle is absolute and zero for every type, so it stops every clock
			// whatever sits below it.
			TimeScaleHandle pause_handle = Handle("Pause", true, stopped.ToArray());
			pause_handle.transform.SetParent(time_scale.transform);
			TimeScaleHandleStack stack = time_scale.AddComponent<TimeScaleHandleStack>();
			Engine.Fill(stack, "default_handle_", default_handle);
			// The default handle starts as the stack's only entry; the disabled-handle test
			// expects the count to return to this 1.
			Engine.Fill(stack, "handle_stack_", new List<TimeScaleHandle> { default_handle });
			TimeScaleManagerComponent manager = managers.AddComponent<TimeScaleManagerComponent>();
			Engine.Fill(manager, "handle_stack_", stack);
			Engine.Fill(manager, "pause_handle_", pause_handle);
			return manager;
		}

		static TimeScaleHandle Handle(string name, bool absolute, params TimeHandleData[] datas)
		{
			TimeScaleHandle handle = new GameObject(name).AddComponent<TimeScaleHandle>();
			Engine.Fill(handle, "time_datas_", datas);
			return Engine.Fill(handle, "absolute_", absolute);
		}

		[Fact]
		public void PauseStopsEveryClockUntilUnpaused()
		{
			Engine.NewScene();
			TimeScaleManagerComponent manager = Build();
			Engine.Frames(2);

			manager.PauseGame();
			// The time is read after one frame so that the five checked frames all run paused.
			Engine.Frames(1, 0.1f);
			float paused_at = global::Time.pGame.pTime;
			Engine.Frames(5, 0.1f);
			Assert.Equal(paused_at, global::Time.pGame.pTime, 4);
			foreach (TimeType type in global::Time.pTypes)
			{
				Assert.Equal(0f, global::Time.GetTimeData(type).pTimeScale);
			}

			manager.UnpauseGame();
			Engine.Frames(1, 0.1f);
			Engine.Frames(5, 0.1f);
			Assert.Equal(1f, global::Time.pGame.pTimeScale);
			// Six frames of 0.1 follow the unpause, but only 0.5 seconds are expected: the first
			// frame after UnpauseGame adds no game time.
			Assert.Equal(paused_at + 0.5f, global::Time.pGame.pTime, 3);
		}

		[Fact]
		public void NonAbsoluteHandleMultipliesTheOneBelowAndAnAbsoluteOneStopsTheWalk()
		{
			Engine.NewScene();
			TimeScaleManagerComponent manager = Build();
			TimeScaleHandle slow = Handle("Slow", false, new TimeHandleData(TimeType.Game, 0.5f), new TimeHandleData(TimeType.Enemy, 0.5f));
			TimeScaleHandle boss = Handle("Boss", false, new TimeHandleData(TimeType.Enemy, 0.5f));
			slow.Push();
			boss.Push();
			Engine.Frames(1);
			Assert.Equal(0.5f, global::Time.pGame.pTimeScale);
			// Enemy time multiplies through both handles, 0.5 × 0.5 = 0.25; player time, which
			// neither handle sets, stays 1.
			Assert.Equal(0.25f, global::Time.pEnemy.pTimeScale);
			Assert.Equal(1f, global::Time.pPlayer.pTimeScale);

			TimeScaleHandle fast = Handle("Fast", true, new TimeHandleData(TimeType.Game, 2f));
			fast.Push();
			Engine.Frames(1);
			Assert.Equal(2f, global::Time.pGame.pTimeScale);
			// The absolute handle ends the walk: game time takes its own 2, and enemy time, which
			// it doesn't set, returns to 1 instead of 0.25.
			Assert.Equal(1f, global::Time.pEnemy.pTimeScale);
			Assert.Same(fast, manager.pHandleStack.pActiveHandle);

			fast.Pop();
			boss.Pop();
			slow.Pop();
			Engine.Frames(1);
			Assert.Equal(1f, global::Time.pGame.pTimeScale);
		}

		[Fact]
		public void DisabledHandleDropsOutOfTheStack()
		{
			Engine.NewScene();
			TimeScaleManagerComponent manager = Build();
			TimeScaleHandle slow = Handle("Slow", false, new TimeHandleData(TimeType.Game, 0.5f));
			slow.Push();
			Engine.Frames(1);
			Assert.Equal(0.5f, global::Time.pGame.pTimeScale);

			// Deactivating the object takes the handle out of the stack without a Pop, leaving
			// only the default handle.
			slow.gameObject.SetActive(false);
			Engine.Frames(1);
			Assert.Equal(1f, global::Time.pGame.pTimeScale);
			Assert.Equal(1, manager.pHandleStack.pStackCount);
		}

		[Fact]
		public void ShrinkHandleFollowsItsCurveThenPopsItself()
		{
			Engine.NewScene();
			TimeScaleManagerComponent manager = Build();
			TimeScaleHandle hit_stop = Handle("Hit stop", false, new TimeHandleData(TimeType.Game, 1f));
			TimeHandleShrinkComponent shrink = hit_stop.gameObject.AddComponent<TimeHandleShrinkComponent>();
			Engine.Fill(shrink, "handle_", hit_stop);
			Engine.Fill(shrink, "duration_", 1f);
			Engine.Fill(shrink, "duration_time_type_", TimeType.World);
			Engine.Fill(shrink, "curve_", new[] { AnimationCurve.Linear(0f, 0f, 1f, 1f) });
			shrink.enabled = false;
			ValrarelEvent on_pushed = new ValrarelEvent();
			// Pushing raises on_pushed, whose target enables the shrink component, so the
			// component starts disabled.
			on_pushed.AddTarget(new ValrarelEventTarget(shrink, "HandlePushed_EventHandler"));
			Engine.Fill(hit_stop, "on_pushed_", on_pushed);

			hit_stop.Push();
			Assert.True(shrink.enabled);
			Engine.Frames(5, 0.1f);
			// After 0.5 of the 1-second duration, counted on World time, the linear curve puts the
			// game scale near 0.5.
			Assert.InRange(global::Time.pGame.pTimeScale, 0.3f, 0.6f);

			Engine.Frames(8, 0.1f);
			// At 1.3 seconds in all, the duration is over, the component has popped its handle,
			// and the scale is back to 1.
			Assert.False(manager.pHandleStack.IsHandleInStack(hit_stop));
			Assert.Equal(1f, global::Time.pGame.pTimeScale);
		}
	}
}
