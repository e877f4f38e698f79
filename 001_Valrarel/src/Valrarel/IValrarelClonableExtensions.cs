/*
 * Copying helpers for lists and arrays. The Recursive variants put each element's Clone() result
 * into the new container, row by row for nested lists. The NonRecursive variants copy the element
 * values themselves, so reference-type elements end up shared with the source.
 */
using System.Collections.Generic;

namespace Valrarel
{
	public static class IValrarelClonableExtensions
	{
		//deep clone=================================================================
		public static List<List<T>> CloneListRecursive<T>(this List<List<T>> source) 
			where T : IValrarelClonable <T>
		{
			// Each row becomes a new list built by the one-dimensional overload, so rows are not
			// shared with the source.
			var cloned_2d_array = new List<List<T>>();
			
			for(int i = 0; i < source.Count; ++i)
			{
				cloned_2d_array.Add(CloneListRecursive(source[i]));
			}
			
			return cloned_2d_array;
		}

		
		public static List<T> CloneListRecursive<T>(this List<T> source) 
			where T : IValrarelClonable <T>
		{
			// Capacity is preset to the source count so adding elements never regrows the list.
			var cloned_array = new List<T>(source.Count);
			
			for(int i =0; i < source.Count; ++i)
			{
				cloned_array.Add(source[i].Clone());
			}
			
			return cloned_array;
		}
//end deep clone============================================================
//shallow clone=================================================================
		public static List<List<T>> CloneListNonRecursive<T>(this List<List<T>> source) 
		{
			var cloned_2d_array = new List<List<T>>();
			
			for(int i = 0; i < source.Count; ++i)
			{
				cloned_2d_array.Add(CloneListNonRecursive(source[i]));
			}
			
			return cloned_2d_array;
		}

		
		public static List<T> CloneListNonRecursive<T>(this List<T> source) 
		{
			var cloned_array = new List<T>(source.Count);
			
			for(int i =0; i < source.Count; ++i)
			{
				cloned_array.Add(source[i]);
			}
			
			return cloned_array;
		}

		/// <summary>
		/// Fills an existing list instead of allocating one. Without clear_target, existing items
		/// stay: target [a] plus source [b, c] gives [a, b, c]. The same target instance is
		/// returned.
		/// </summary>
		public static List<T> CloneListNonRecursive<T>(this List<T> source, List<T> target, bool clear_target)
		{
			if(clear_target)
			{
				target.Clear();
			}

			for(int i =0; i < source.Count; ++i)
			{
				target.Add(source[i]);
			}

			return target;
		}

		public static T[] CloneArrayNonRecursive<T>(this T[] source)
		{
			var cloned_array = new T[source.Length];

			for (int i = 0; i < source.Length; ++i)
			{
				cloned_array[i] = source[i];
			}

			return cloned_array;
		}
//end shallow clone================================================================
	}
}
