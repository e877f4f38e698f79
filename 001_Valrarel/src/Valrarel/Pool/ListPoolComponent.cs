/*
 * Pools List<T> instances per element type, one ListPoolEntry per type, found by linear search.
 * ReleaseList clears a list before storing it, and AcquireList reuses a stored list or creates a
 * new one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Pool
{
	public class ListPoolComponent : MonoBehaviour
	{
		public static ListPoolComponent sSingleton {get; private set;}

		[SerializeField]
		List<ListPoolEntry> pool_entries_;

		void Awake()
		{
			pool_entries_ = new List<ListPoolEntry>();
			sSingleton = this;
		}

		float last_checked_time_;
		/// <summary>
		/// About once a second, empties entries that have not been acquired from for over a second.
		/// </summary>
		void Update()
		{
			var curr_time = Time.realtimeSinceStartup2;
			if(curr_time - last_checked_time_ > 1.0f)
			{
				last_checked_time_ = curr_time;
				for(int i = 0; i < pool_entries_.Count; ++i)
				{
					var entry = pool_entries_[i];
					// For example, an entry last used at 10.2 and checked at 11.5 gives 1.3 > 1.0,
					// so its stored lists are dropped.
					if(curr_time - entry.pLastUsedTime > 1.0f)
					{
						entry.Clear();
					}
				}
			}
		}

		public List<T> AcquireList<T>()
		{
			var type = typeof(T);
			ListPoolEntry entry = FindEntry(type);
			if(entry == null)
			{
				entry = new ListPoolEntry(type);
				pool_entries_.Add(entry);
			}

			return entry.GetAnItem<T>();
		}

		public void ReleaseList<T>(List<T> item)
		{
			var type = typeof(T);
			item.Clear();
			var entry = FindEntry(type);
			if(entry == null)
			{
				entry = new ListPoolEntry(type);
				pool_entries_.Add(entry);
			}
			entry.Release(item);
		}

		ListPoolEntry FindEntry(System.Type type)
		{
			for(int i = 0; i < pool_entries_.Count; ++i)
			{
				var entry = pool_entries_[i];
				if(entry.pType == type)
				{
					return entry; 
				}
			}

			return null;
		}
	}
}
