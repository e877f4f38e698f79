using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Priterix.Boot;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.LevelGeneration.Smith;
using Priterix.Player;
using Xunit;

namespace Priterix.Tests
{
	// The Cave's ranged enemy: the spitter worm that the Smith pass puts in each hall's spawn area.
	public class RangedEnemyTests
	{
		// In a hall of the Cave's first level, the father stands five units from the spitter worm's spot, towards the
		// hall's other spot: the worm, within its reach, winds up, spits, and its shot hurts him.
		[Fact]
		public void HallsSpitterWormSpitsAtTheFatherAndItsShotHurtsHim()
		{
			BootScene scene = Engine.StartInCave(7);
			try
			{
				EnemySpawnAreaComponent area = Object.FindObjectOfType<EnemySpawnAreaComponent>();
				SpitterWorm spitter = area.pEnemies.OfType<SpitterWorm>().Single();
				SmithSpawnAreaComponent[] spots = area.GetComponentsInChildren<SmithSpawnAreaComponent>();
				SmithSpawnAreaComponent spot = spots.OrderBy(near => Vector2.Distance(near.transform.position, spitter.transform.position)).First();
				float towards_other = Mathf.Sign(spots.Single(other => other != spot).transform.position.y - spot.transform.position.y);
				PlayerBase father = GameManagerComponent.sSingleton.GetPlayers()[0];
				List<object> hurt_by = new List<object>();
				father.pHealth.OnHit += (owner, effect, amount) => hurt_by.Add(effect.GetOwner());
				Engine.Teleport(father.transform, spot.transform.position + new Vector3(0f, 5f * towards_other, 0f));
				List<string> states = new List<string>();
				for (int frame = 0; frame < 240; ++frame)
				{
					Engine.Frames(1);
					states.Add(spitter.pHFSM.pHFSM.GetActiveStateNames());
				}

				Assert.Contains(states, active => active.Contains("In Reach| Attack Start|"));
				Assert.Contains(states, active => active.Contains("In Reach| Attack|"));
				Assert.Contains(hurt_by, owner => owner == (object)spitter);
			}
			finally
			{
				Engine.Quit(scene);
			}
		}
	}
}
