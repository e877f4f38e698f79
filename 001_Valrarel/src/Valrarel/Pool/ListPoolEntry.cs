/*
 * Stack of pooled lists for one element type. GetAnItem returns the most recently released list,
 * or a new one if the pool is empty.
 */
using System.Collections.Generic;

namespace Valrarel.Pool
{
	[System.Serializable]
	public class ListPoolEntry
	{
		[UnityEngine.SerializeField]
		float last_used_time_;
		List<System.Collections.IList> pool_;
		public ListPoolEntry(System.Type type)
		{
			pType = type;
			pool_ = new List<System.Collections.IList>();
			// Stamped at creation so a new entry is not dropped before its first second has
			// passed.
			last_used_time_ = Time.realtimeSinceStartup2;
		}

		public System.Type pType {get; private set;}
		public List<System.Collections.IList> pPool {get{return pool_;}}
		public float pLastUsedTime {get{return last_used_time_;}}

		public List<T> GetAnItem<T>()
		{
			// Only acquisition refreshes the timestamp; Release does not.
			last_used_time_ = Time.realtimeSinceStartup2;
			if(pPool.Count > 0)
			{
				var last_index = pPool.Count - 1;
				var item = pPool[last_index] as List<T>;
				pPool.RemoveAt(last_index);
				return item;
			}
			else
			{
				return CreateItem<T>();
			}
		}

		public void Release (System.Collections.IList list)
		{
			pPool.Add(list);
		}

		public void Clear()
		{
			pPool.Clear();
		}

		List<T> CreateItem<T>()
		{
			return new List<T>();
		}
	}
}
