/*
 * List helpers: copying an array into a new list and shuffling a list in place.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valrarel.Utilities
{
	public static class ListUtility
	{
		#region Methods
		/// <summary>
		/// A new list holding the array's items in order (an empty list for a null array)
		/// </summary>
		public static List<T> ToList<T>(this T[] array)
		{
			return array == null ? new List<T>() : new List<T>(array);
		}

		/// <summary>
		/// Shuffles the list in place (Fisher-Yates, rolled with UnityEngine.Random)
		/// </summary>
		public static void Shuffle<T>(this List<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}
		#endregion
	}
}
