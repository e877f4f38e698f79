/*
 * xUnit tests that drive the Valrarel library through Unity objects built in code: CSV table
 * lookups, Hermes message delivery, stat modifiers, object pooling, LinkedArray copying through
 * Instantiate and world-clock scaling. Most tests call Engine.NewScene before creating
 * GameObjects. The clock test works on the shared global::Time.pWorld instead and puts its scale
 * back to 1 when it finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Collection;
using Valrarel.Data;
using Valrarel.Handle;
using Valrarel.Messaging;
using Valrarel.Pool;
using Xunit;

namespace Priterix.Tests
{
	public class ValrarelTests
	{
		/// <summary>
		/// The first row holds column keys 10 and 20 after a corner cell. Each later row starts
		/// with its row key, here 1 and 2.
		/// </summary>
		const string kTable = "0, 10, 20\n1, 1.5, 2.5\n2, 3, 4\n";

		/// <summary>
		/// Passes a TextAsset holding the text to Engine.Fill under the csv_file_asset_ name, so a
		/// table needs no asset file.
		/// </summary>
		static CSVAsset MakeTable(string text)
		{
			return Engine.Fill(ScriptableObject.CreateInstance<CSVAsset>(), "csv_file_asset_", new TextAsset(text));
		}

		[Fact]
		public void CsvTableReadsCellsByKeyIndexAndAddress()
		{
			CSVAsset table = MakeTable(kTable);

			// Column key 20 and row key 1 select the row "1, 1.5, 2.5" and its third cell, 2.5.
			Assert.Equal(2.5f, table.GetItemByKey(20, 1));
			Assert.Equal(3f, table.GetItemByIndex(0, 1));
			// Addresses count the key column as A and the header row as 1, so C3 is the last cell
			// of the row keyed 2, which is 4.
			Assert.Equal(4f, table.GetItemByAddress('C', 3));
			int row_key, column_key;
			Assert.True(table.TryGetNodeKey("B3", out row_key, out column_key));
			Assert.Equal(2, row_key);
			Assert.Equal(10, column_key);
			// Row key 1 sits on spreadsheet row 2 and column key 20 in column C, giving "C2".
			Assert.Equal("C2", table.GetNodeAddress(1, 20));
			Assert.Throws<System.Exception>(() => table.GetItemByKey(30, 1));
		}

		[Fact]
		public void CsvRowWithMissingColumnStopsTheRead()
		{
			// The row keyed 2 has only two cells, so the row keyed 1 is still readable but row 2
			// is not, even its cell at column 10.
			CSVAsset table = MakeTable("0, 10, 20\n1, 1, 2\n2, 3\n");

			Assert.Equal(2f, table.GetItemByKey(20, 1));
			Assert.Throws<System.Exception>(() => table.GetItemByKey(10, 2));
		}

		class MessageBox : IHermesMessageReciever
		{
			public List<HermesMessage> pReceived = new List<HermesMessage>();

			public void HermesMessageRecieved(HermesMessage message)
			{
				pReceived.Add(message);
			}
		}

		[Fact]
		public void HermesDeliversToTheRegisteredBoxAndKeepsMessagesUntilOneRegisters()
		{
			Engine.NewScene();
			Hermes hermes = new GameObject("Hermes").AddComponent<Hermes>();
			MessageBox home = new MessageBox();
			hermes.RegisterMessageBox("Home", home);

			// Everything after the box name lands in pContents, here "day" and 3.
			hermes.DeliverMessage(new HermesMessage("Home", "day", 3));
			Assert.Single(home.pReceived);
			Assert.Equal(new object[] { "day", 3 }, home.pReceived[0].pContents);

			// No box is registered under "Morta" yet, so the message is held and handed over when
			// one registers.
			hermes.DeliverMessage(new HermesMessage("Morta", "place"));
			MessageBox morta = new MessageBox();
			hermes.RegisterMessageBox("Morta", morta);
			Assert.Single(morta.pReceived);
			Assert.Single(home.pReceived);

			hermes.UnRegisterMessageBox("Home", home);
			// Once unregistered, "Home" gets nothing more.
			hermes.DeliverMessage(new HermesMessage("Home", "later"));
			Assert.Single(home.pReceived);
		}

		[Fact]
		public void StatReadsItsTableCellThroughModifiersInOrder()
		{
			Engine.NewScene();
			// Column key 10 and row key 2 give the base value 3.
			StatComponentEntry stat = new StatComponentEntry(StatNodeReference.CreateCellMode(MakeTable(kTable), 10, 2));
			Assert.Equal(3f, stat.GetValue());

			stat.pModification.AddModifier(new StatModifier(StatModifierType.Multiplying, 2f));
			stat.pModification.AddModifier(new StatModifier(StatModifierType.Additive, 1f));
			stat.pModification.AddModifier(new StatModifier(StatModifierType.MaxClamp, 7f));
			// Modifiers apply in the order added: 3×2=6, then 6+1=7, and a MaxClamp of 7 leaves 7.
			Assert.Equal(7f, stat.GetValue());

			// Two modifiers under one id count once.
			stat.pModification.RemoveAllModifiers();
			stat.pModification.AddModifier(new StatModifier(StatModifierType.Additive, 5f, 4));
			stat.pModification.AddModifier(new StatModifier(StatModifierType.Additive, 5f, 4));
			// The base 3 plus one 5 gives 8 rather than 13.
			Assert.Equal(8f, stat.GetValue());
		}

		[Fact]
		public void StatModifierGoesWithItsOwnerDisabled()
		{
			Engine.NewScene();
			GameObject owner = new GameObject("Buff");
			StatComponentEntry stat = new StatComponentEntry(StatNodeReference.CreateConstMode(10f));
			stat.pModification.AddModifier(new StatModifier(owner, StatModifierType.Additive, 5f));
			Assert.Equal(15f, stat.GetValue());

			// Deactivating the owner drops its modifier, so the value returns to the base 10.
			owner.SetActive(false);
			Assert.Equal(10f, stat.GetValue());
			Assert.False(stat.pModification.pHaveModifier);
		}

		[Fact]
		public void ObjectPoolHandsBackTheReturnedObject()
		{
			Engine.NewScene();
			ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
			GameObject prefab = new GameObject("Arrow");
			prefab.AddComponent<PooledObjectComponent>();
			// The prefab is inactive, yet the acquired instance comes back active.
			prefab.SetActive(false);
			PrefabHandle handle = ScriptableObject.CreateInstance<PrefabHandle>();
			handle.Initialize(prefab, true);

			GameObject first = pool.AcquireInstance(handle);
			Assert.NotSame(prefab, first);
			Assert.True(first.activeSelf);

			pool.ReleaseInstance(first);
			Assert.False(first.activeSelf);
			// A released instance is parented under a child of the pool object.
			Assert.Same(pool.transform, first.transform.parent.parent);

			// The released instance is reused first, and the next request makes a new one.
			Assert.Same(first, pool.AcquireInstance(handle));
			Assert.NotSame(first, pool.AcquireInstance(handle));
		}

		class ListHolder : MonoBehaviour
		{
			public LinkedArray<string> list_ = new LinkedArray<string>();
		}

		[Fact]
		public void LinkedArrayKeepsEveryNodeThroughInstantiate()
		{
			Engine.NewScene();
			ListHolder holder = new GameObject("List").AddComponent<ListHolder>();
			holder.list_.AddFirst("second");
			holder.list_.AddFirst("first");

			LinkedArray<string> copy = Object.Instantiate(holder).list_;
			Assert.Equal("first", copy.pFirst.pValue);
			Assert.Equal("second", copy.pFirst.pNext.pValue);
		}

		[Fact]
		public void TimeClockKeepsItsTimeAcrossAScaleChange()
		{
			global::Time.TimeData clock = global::Time.pWorld;
			clock.pTimeScale = 1f;
			// 30 frames of 0.1 s at scale 1.
			Engine.Frames(30, 0.1f);
			float before = clock.pTime;

			clock.pTimeScale = 2f;
			Assert.Equal(before, clock.pTime, 3);
			Engine.Frames(10, 0.1f);
			// Ten 0.1 s frames at scale 2 add 2 s of clock time, so each frame's delta is 0.2.
			Assert.Equal(before + 2f, clock.pTime, 3);
			Assert.Equal(0.2f, clock.pDeltaTime, 3);
			// pWorld is shared, so its scale goes back to 1 for later tests.
			clock.pTimeScale = 1f;
		}
	}
}
