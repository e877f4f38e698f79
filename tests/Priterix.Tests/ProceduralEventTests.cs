/*
 * Tests the in-run procedural events and the sequence puzzle, each test starting from a fresh
 * scene and building only the objects it needs. Events are activated from a handle whose inactive
 * prefab carries the event component. The activated instance must then sit under SollaDor and be
 * found there by the handle's guid or by type, until the player's death or a clear removes it. The
 * puzzle tests press its keys with a collider whose tag decides whether the press counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Pool;
using Priterix.InRunMinorEvents;
using Priterix.Narrative;
using Priterix.SollaDor;
using Priterix.Utilities;
using Xunit;

namespace Priterix.Tests
{
	public class ProceduralEventTests
	{
		// The managers the active events live under: the narration entry point and SollaDor with its (saved) event list.
		static SollaDorComponent MakeSollaDor()
		{
			// The pool, the narration manager and SollaDor share one object; the death test
			// reaches the narration manager through its sSingleton rather than through this
			// object.
			GameObject managers = new GameObject("Managers");
			managers.AddComponent<ObjectPool>();
			managers.AddComponent<NarrationManagerComponent>();
			SollaDorComponent solla_dor = managers.AddComponent<SollaDorComponent>();
			return solla_dor;
		}

		static ProceduralEventHandleAsset MakeHandle<T>() where T : ProceduralEventBase
		{
			GameObject prefab = new GameObject(typeof(T).Name);
			// The prefab is deactivated before the event component is added, so Unity does not run
			// the component's Awake on the prefab itself.
			prefab.SetActive(false);
			prefab.AddComponent<T>();
			ProceduralEventHandleAsset handle = ScriptableObject.CreateInstance<ProceduralEventHandleAsset>();
			// The guid is set before Initialize, and the tests use that pGUID as the key SollaDor
			// files the activated event under.
			handle.UpdateGUID();
			handle.Initialize(prefab, false);
			return handle;
		}

		[Fact]
		public void ActivatedChallengeEndsWhenThePlayerDies()
		{
			Engine.NewScene();
			SollaDorComponent solla_dor = MakeSollaDor();
			ProceduralEventHandleAsset handle = MakeHandle<HitAvoidingChallengeProceduralEventComponent>();

			ProceduralEventBase challenge = ProceduralNarrativeUtility.Activate<HitAvoidingChallengeProceduralEventComponent>(handle);
			Assert.Same(solla_dor.transform, challenge.transform.parent);
			Assert.Same(handle, challenge.pHandle);
			Assert.Same(challenge, solla_dor.GetActiveNarrative(handle.pGUID));

			NarrationManagerComponent.sSingleton.PlayerDied();
			// One frame is stepped so the event's removal and destruction have taken effect; a
			// destroyed Unity object only equals null through Unity's overloaded ==, which is why
			// the last check uses == and not Assert.Null.
			Engine.Frames(1);
			Assert.Null(solla_dor.GetActiveNarrative(handle.pGUID));
			Assert.True(challenge == null);
		}

		[Fact]
		public void SollaDorFindsActiveEventsByHandleAndType()
		{
			Engine.NewScene();
			SollaDorComponent solla_dor = MakeSollaDor();
			ProceduralEventHandleAsset streak = MakeHandle<HitStreakChallengeProceduralEventComponent>();
			ProceduralEventHandleAsset avoiding = MakeHandle<HitAvoidingChallengeProceduralEventComponent>();
			ProceduralNarrativeUtility.Activate<ProceduralEventBase>(streak);
			// Activating the same handle twice gives two separate instances under one guid, hence
			// the count of 2.
			ProceduralNarrativeUtility.Activate<ProceduralEventBase>(streak);
			ProceduralEventBase other = ProceduralNarrativeUtility.Activate<ProceduralEventBase>(avoiding);

			// Lookup by type takes subclasses: the base type finds all three, 2 streak plus 1
			// avoiding, while the avoiding type finds only its one.
			Assert.Equal(2, solla_dor.GetActiveNarratives(streak.pGUID).Count);
			Assert.Equal(new[] { other }, solla_dor.GetActiveNarratives(typeof(HitAvoidingChallengeProceduralEventComponent)));
			Assert.Equal(3, solla_dor.GetActiveNarratives(typeof(ProceduralEventBase)).Count);

			solla_dor.ClearActiveNarratives();
			Assert.Empty(solla_dor.GetActiveNarratives(typeof(ProceduralEventBase)));
		}

		// A sequence puzzle with its four keys, each given its place in the sequence as the puzzle assigns them.
		static SequencePuzzle MakePuzzle(out List<SequencePuzzleKey> keys, out Animator animator)
		{
			GameObject table = new GameObject("Sequence puzzle");
			SequencePuzzle puzzle = table.AddComponent<SequencePuzzle>();
			animator = table.AddComponent<Animator>();
			// Engine.Fill gives the puzzle's animator_ field the animator just added, since the
			// puzzle is built in code.
			Engine.Fill(puzzle, "animator_", animator);
			keys = new List<SequencePuzzleKey>();
			for (int i = 1; i <= 4; ++i)
			{
				GameObject go = new GameObject("Key " + i);
				go.transform.SetParent(table.transform);
				SequencePuzzleKey key = go.AddComponent<SequencePuzzleKey>();
				Engine.Fill(key, "animator_", go.AddComponent<Animator>());
				Engine.Fill(key, "trigger_", go.AddComponent<Plugins.Physics.TriggerComponent>());
				Engine.Fill(key, "symbol_", new GameObject("Symbol").AddComponent<SpriteRenderer>());
				Engine.Fill(key, "symbol_Glow_", new GameObject("Glow").AddComponent<SpriteRenderer>());
				// Places start at 1: key i gets place i, so the first key must be place 1 and
				// after all four presses the next index is 5.
				key.assignReward(i, puzzle, null, null);
				keys.Add(key);
			}
			Engine.Fill(puzzle, "keys", keys);
			return puzzle;
		}

		static Collider2D MakePlayerCollider(string tag)
		{
			GameObject player = new GameObject("Player");
			// The tag decides whether a press counts: "PlayerTag" is taken, while "Untagged"
			// leaves the puzzle still waiting for place 1.
			player.tag = tag;
			return player.AddComponent<CircleCollider2D>();
		}

		[Fact]
		public void SequencePuzzleRewardsTheKeysPressedInOrder()
		{
			Engine.NewScene();
			List<SequencePuzzleKey> keys;
			Animator animator;
			SequencePuzzle puzzle = MakePuzzle(out keys, out animator);
			Collider2D player = MakePlayerCollider("PlayerTag");

			for (int i = 0; i < 4; ++i)
			{
				Assert.False(puzzle.RewardIsFound);
				// Keys are pressed in the order of their places; RewardIsFound is checked before
				// each press and only turns true after the fourth.
				keys[i].OnKeyPressed(null, player);
			}
			Assert.True(puzzle.RewardIsFound);
			Assert.Equal(5, puzzle.GetNextIndexToFind());
		}

		[Fact]
		public void SequenceKeyIgnoresWhatIsNotThePlayer()
		{
			Engine.NewScene();
			List<SequencePuzzleKey> keys;
			Animator animator;
			SequencePuzzle puzzle = MakePuzzle(out keys, out animator);

			keys[0].OnKeyPressed(null, MakePlayerCollider("Untagged"));
			Assert.Equal(1, puzzle.GetNextIndexToFind());
		}
	}
}
