/*
 * Tests pooled spawning: a spawner that keeps pooled enemies alive up to its counts, and a wave
 * manager that starts its spawners' batches after each wave's opening delay. Each test builds a
 * fresh scene with an ObjectPool, a prefab handle and spawners on one spawnpoint. It steps frames
 * of 0.02 seconds, records every OnSpawn, then releases instances to the pool, which counts them
 * as dead and drives the refills and the waves' ends.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Valrarel.Pool;
using Valrarel.Spawn;
using Xunit;

namespace Priterix.Tests
{
	public class SpawnTests
	{
		static PrefabHandle Enemy()
		{
			GameObject prefab = new GameObject("Enemy");
			prefab.AddComponent<PooledObjectComponent>();
			prefab.SetActive(false);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.Initialize(prefab, true);
			return handle;
		}

		/// <summary>
		/// One spawnpoint at (4, 2, 0) feeds the spawner, and the wave test expects each spawn
		/// exactly on it. With counts 5, 2 and 3, the refill test expects a batch of 3, a refill
		/// only once fewer than 2 are alive, and a stop at 5 in all.
		/// </summary>
		static PooledObjectSpawnerComponent Spawner(GameObject host, PrefabHandle handle, int total, int less_than, int number)
		{
			SpawnpointsManagerComponent points = new GameObject("Points").AddComponent<SpawnpointsManagerComponent>();
			Transform point = new GameObject("Point").transform;
			point.position = new Vector3(4f, 2f, 0f);
			point.localScale = Vector3.zero;
			Engine.Fill(points, "m_spawnpoints", new Transform[] { point });
			PooledObjectSpawnerComponent spawner = host.AddComponent<PooledObjectSpawnerComponent>();
			Engine.Fill(spawner, "spawn_point_manager_", points);
			Engine.Fill(spawner, "spawned_objects_parent_transform_", host.transform);
			// At 0.02 seconds a frame, this delay is one spawn check every five frames.
			Engine.Fill(spawner, "spawn_check_delay_", 0.1f);
			Engine.Fill(spawner, "spawning_object_prefab_handle_asset_", handle);
			Engine.Fill(spawner, "total_spawn_count_", total);
			Engine.Fill(spawner, "less_than_to_spawn_", less_than);
			Engine.Fill(spawner, "number_to_spawn_", number);
			return spawner;
		}

		// The loader fills the fields before the object wakes.
		static WaveBasedSpawnManagerComponent Manager(params PooledObjectSpawnerComponent[] spawners)
		{
			// Activating only after the fill means the manager's wake-up code already sees its
			// spawner list.
			GameObject host = new GameObject("Waves");
			host.SetActive(false);
			WaveBasedSpawnManagerComponent manager = host.AddComponent<WaveBasedSpawnManagerComponent>();
			Engine.Fill(manager, "spawner_components_", new List<PooledObjectSpawnerComponent>(spawners));
			host.SetActive(true);
			return manager;
		}

		[Fact]
		public void WaveSpawnsItsBatchAfterThePrewaveAndEndsWhenAllAreDead()
		{
			Engine.NewScene();
			ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
			PrefabHandle handle = Enemy();
			GameObject host = new GameObject("Spawner");
			// Zero counts: here the wave's batch, not the spawner's own fields, decides how many
			// come.
			PooledObjectSpawnerComponent spawner = Spawner(host, handle, 0, 0, 0);
			List<GameObject> spawned = new List<GameObject>();
			spawner.OnSpawn += (sender, spawned_object) => spawned.Add(spawned_object.gameObject);

			WavesDataAsset waves = WavesDataAsset.CreateData(new List<WaveData>
			{
				new WaveData(0.5f, new List<SpawnBatchData> { new SpawnBatchData(handle, 2, 5, 1) })
			});
			WaveBasedSpawnManagerComponent manager = Manager(spawner);
			manager.pWavesData = waves;
			List<string> raised = new List<string>();
			manager.OnWaveStarted += sender => raised.Add("started");
			manager.OnWaveFinished += sender => raised.Add("finished");
			manager.OnWavesFinished += sender => raised.Add("all finished");

			// Ten frames make 0.2 seconds, short of the wave's 0.5-second delay, so nothing has
			// spawned and the spawner still waits disabled.
			Engine.Frames(10, 0.02f);
			Assert.Empty(spawned);
			Assert.False(spawner.enabled);

			// Seventy frames in all make 1.4 seconds, past the delay: the wave has started and its
			// batch of two stands on the spawnpoint.
			Engine.Frames(60, 0.02f);
			Assert.Equal(new[] { "started" }, raised);
			Assert.Equal(2, spawned.Count);
			Assert.Equal(new Vector3(4f, 2f, 0f), spawned[0].transform.position);

			pool.ReleaseInstance(spawned[0]);
			Assert.Equal(new[] { "started" }, raised);
			// Only the last release ends the wave, and since it is the only wave, the all-finished
			// event follows at once, in that order.
			pool.ReleaseInstance(spawned[1]);
			Assert.Equal(new[] { "started", "finished", "all finished" }, raised);
		}

		[Fact]
		public void SpawnerKeepsFewerAliveThanItsLimitAndRefillsAfterARelease()
		{
			Engine.NewScene();
			ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
			PooledObjectSpawnerComponent spawner = Spawner(new GameObject("Spawner"), Enemy(), 5, 2, 3);
			List<GameObject> spawned = new List<GameObject>();
			spawner.OnSpawn += (sender, spawned_object) => spawned.Add(spawned_object.gameObject);
			bool finished = false;
			spawner.OnSpawnFinished += sender => finished = true;

			// Thirty frames are 0.6 seconds: one batch of 3, and with 3 alive, not fewer than 2,
			// no more come.
			Engine.Frames(30, 0.02f);
			Assert.Equal(3, spawned.Count);

			pool.ReleaseInstance(spawned[0]);
			pool.ReleaseInstance(spawned[1]);
			// The two releases leave 1 alive, under the limit of 2, so a refill comes, capped by
			// the total of 5: two more. Reaching the total raises OnSpawnFinished and disables the
			// spawner.
			Engine.Frames(30, 0.02f);
			Assert.Equal(5, spawned.Count);
			Assert.True(finished);
			Assert.False(spawner.enabled);
		}

		[Fact]
		public void NextWaveWaitsForEveryBatchOfTheCurrentOne()
		{
			Engine.NewScene();
			ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
			PrefabHandle handle = Enemy();
			GameObject host = new GameObject("Spawner");
			PooledObjectSpawnerComponent first = Spawner(host, handle, 0, 0, 0);
			PooledObjectSpawnerComponent second = Spawner(new GameObject("Second"), handle, 0, 0, 0);
			List<GameObject> spawned = new List<GameObject>();
			first.OnSpawn += (sender, spawned_object) => spawned.Add(spawned_object.gameObject);
			second.OnSpawn += (sender, spawned_object) => spawned.Add(spawned_object.gameObject);
			WaveBasedSpawnManagerComponent manager = Manager(first, second);
			// The first wave is two one-enemy batches, one per spawner; the second wave holds one
			// more.
			manager.pWavesData = WavesDataAsset.CreateData(new List<WaveData>
			{
				new WaveData(0.1f, new List<SpawnBatchData> { new SpawnBatchData(handle, 1, 1, 1), new SpawnBatchData(handle, 1, 1, 1) }),
				new WaveData(0.1f, new List<SpawnBatchData> { new SpawnBatchData(handle, 1, 1, 1) })
			});

			Engine.Frames(30, 0.02f);
			Assert.Equal(0, manager.pActiveWaveIndex);
			Assert.Equal(2, spawned.Count);

			pool.ReleaseInstance(spawned[0]);
			Assert.Equal(0, manager.pActiveWaveIndex);
			// The index moves on only when both batches are dead, and at once, not on a later
			// frame.
			pool.ReleaseInstance(spawned[1]);
			Assert.Equal(1, manager.pActiveWaveIndex);
			Engine.Frames(30, 0.02f);
			Assert.Equal(3, spawned.Count);
		}
	}
}
