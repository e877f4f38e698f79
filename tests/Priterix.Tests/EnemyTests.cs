/*
 * Checks two enemy behaviours in a started Cave game. The first is a charger's state machine
 * moving to the father and striking him, judged by the active state names sampled on every frame.
 * The second is the sense component's agro: test attackers feed hits straight into its hit
 * handler, and the test then reads the result through the seek manager's comparison.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.Boot;
using Priterix.GameManager;
using Priterix.AI;
using Priterix.Effect;
using Priterix.Enemy;
using Xunit;

namespace Priterix.Tests
{
	public class EnemyTests
	{
		/// <summary>
		/// A minimal attacker that is always seekable as a player and always owns damage as one, so
		/// the sense component can record agro for it.
		/// </summary>
		class Attacker : MonoBehaviour, ISeekable, IDamageOwner
		{
			public SeekableType GetSeekableType() { return SeekableType.Player; }
			public bool GetIsSeekableNow() { return true; }
			public Transform GetMoveTransform() { return transform; }
			public Transform GetHitTransform() { return transform; }
			public float GetAgroModifier() { return 1f; }
			public void NotifyBeingTargeted(bool state) { }
			public DamageOwnerCategoryEnum GetOwnerType() { return DamageOwnerCategoryEnum.Player; }
			public MonoBehaviour GetMainComponent() { return this; }
		}

		/// <summary>
		/// One instant physical melee hit from the given owner.
		/// </summary>
		static DamageEffect Hit(IDamageOwner owner, float damage)
		{
			return new DamageEffect(owner, DamageTypesEnum.Physical, damage, null, Vector2.right, 0f, 0f, false, 1f, 1, false, false, DamageRangeEnum.Melee, 0f, -1);
		}

		// The Cave's guards, as the start program's prefab makes them: they come at the father, strike (each attack lasts
		// half a second) and go for him again.
		[Fact]
		public void GuardsComeForTheFatherAndStrikeHimAgainAndAgain()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Priterix.LevelGeneration.KeyMaker.FinishDoorComponent door = Object.FindObjectOfType<Priterix.LevelGeneration.KeyMaker.FinishDoorComponent>();
				Charger charger = door.GetComponentInChildren<Charger>();
				// The father is set two units left of the door's charger, so the charger starts
				// close enough to chase and strike him.
				Engine.Teleport(GameManagerComponent.sSingleton.GetPlayers()[0].transform, charger.transform.position + new Vector3(-2f, 0f, 0f));
				float far = Vector3.Distance(charger.transform.position, GameManagerComponent.sSingleton.GetPlayers()[0].transform.position);
				List<string> states = new List<string>();
				int attack_frames = 0;
				for (int frame = 0; frame < 200; ++frame)
				{
					Engine.Frames(1);
					string active = charger.pHFSM.pHFSM.GetActiveStateNames();
					// A state named Attack Start does not contain "| Attack|", so it is not
					// counted here; 25 to 70 of the 200 frames leaves room for several half-second
					// attacks.
					attack_frames += active.Contains("| Attack|") ? 1 : 0;
					states.Add(active);
				}
				float near = Vector3.Distance(charger.transform.position, GameManagerComponent.sSingleton.GetPlayers()[0].transform.position);

				Assert.Contains(states, active => active.Contains("Move To Player"));
				Assert.Contains(states, active => active.Contains("Attack Start"));
				Assert.InRange(attack_frames, 25, 70);
				Assert.True(near < far);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}

		[Fact]
		public void EnemyAgroGrowsWithEachHitFromTheSameAttacker()
		{
			BootScene scene = Engine.StartInCave();
			try
			{
				Charger charger = Object.FindObjectOfType<Charger>();
				// The charger is moved to x 40, and hits are fed straight into its sense
				// component.
				charger.transform.position = new Vector3(40f, 0f, 0f);
				EnemySenseComponent sense = charger.pEnemySenseComponent;
				Attacker first = new GameObject("First").AddComponent<Attacker>();
				Attacker second = new GameObject("Second").AddComponent<Attacker>();

				// The handler the sense component hooks on the enemy's health hits.
				sense.OnHit_EventHandler(charger.pHealthComponent, Hit(first, 5f), 5f);
				sense.OnHit_EventHandler(charger.pHealthComponent, Hit(first, 5f), 5f);
				sense.OnHit_EventHandler(charger.pHealthComponent, Hit(second, 5f), 5f);

				// Two hits from first and one from second give two entries in order of first hit:
				// first holds twice kAgroStep and second holds one step.
				Assert.Equal(2, sense.pAgros.Count);
				Assert.Same(first, sense.pAgros[0].pPair1);
				Assert.Equal(2f * EnemySenseComponent.kAgroStep, sense.pAgros[0].pPair2);
				Assert.Equal(EnemySenseComponent.kAgroStep, sense.pAgros[1].pPair2);

				// Both attackers have agro, neither is within reach: the one that hit harder wins over the nearer one.
				first.transform.position = new Vector3(46f, 0f, 0f);
				second.transform.position = new Vector3(41.5f, 0f, 0f);
				// second is 1.5 units from the charger at x 40 and first is 6; the comparison is
				// called with second as its first argument.
				TargetForSeekComparison agroed = SeekManagerComponent.sSingleton.AgroedMostNearTargetComparison(charger);
				Assert.Equal(-1, agroed(second, first));
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
