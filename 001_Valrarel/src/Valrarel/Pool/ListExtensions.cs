/*
 * Hands a list back to the shared ListPoolComponent; a null list is ignored.
 */
using System.Collections.Generic;

namespace Valrarel.Pool
{
	public static class ListExtensions
	{
		public static void ReleaseToPool<T>(this List<T> list)
		{
			if(list != null)
			{
				ListPoolComponent.sSingleton.ReleaseList(list);
			}
		}
	}
}
