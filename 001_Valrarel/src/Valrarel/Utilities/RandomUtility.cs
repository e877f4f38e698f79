/*
 * Random helpers: chance rolls, weighted index picks, random items of a list and random points in
 * a circle or a slice of it. Every roll goes through UnityEngine.Random, so a seed replays them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Valrarel.Utilities
{
	public static class RandomUtility
	{
		#region Chances
		/// <summary>
		/// True with the given chance (0: never, 1 or more: always)
		/// </summary>
		public static bool TryChance(float chance)
		{
			if (chance <= 0f)
			{
				return false;
			}
			if (chance >= 1f)
			{
				return true;
			}

			return Random.value < chance;
		}

		/// <summary>
		/// Picks an index of the chance list: the chances are slices of [0, 1) laid one after the other
		/// (scaled down to fit when they sum up to more than one); a roll past the last slice (chances
		/// summing up to less than one) gives the last index
		/// </summary>
		public static int GetRandomIndexByChanceList(List<float> chances)
		{
			if (chances == null || chances.Count == 0)
			{
				return -1;
			}

			float total_chance = 0f;
			for (int i = 0; i < chances.Count; i++)
			{
				total_chance += chances[i];
			}

			float roll = Random.value * Mathf.Max(1f, total_chance);
			float accumulated_chance = 0f;
			for (int i = 0; i < chances.Count; i++)
			{
				accumulated_chance += chances[i];
				if (roll < accumulated_chance)
				{
					return i;
				}
			}

			return chances.Count - 1;
		}

		/// <summary>
		/// Picks an index with a probability proportional to its chance; the chances don't need to sum
		/// up to one. Returns -1 when no chance is positive.
		/// </summary>
		public static int GetRandomIndexByIndipendentChances(List<float> chances)
		{
			if (chances == null)
			{
				return -1;
			}

			float total_chance = 0f;
			for (int i = 0; i < chances.Count; i++)
			{
				total_chance += Mathf.Max(0f, chances[i]);
			}
			if (total_chance <= 0f)
			{
				return -1;
			}

			float roll = Random.value * total_chance;
			int last_positive_index = -1;
			for (int i = 0; i < chances.Count; i++)
			{
				if (chances[i] <= 0f)
				{
					continue;
				}

				last_positive_index = i;
				roll -= chances[i];
				if (roll < 0f)
				{
					return i;
				}
			}

			return last_positive_index;
		}

		/// <summary>
		/// Picks an index of the (item, chance) pairs with a probability proportional to the chance
		/// </summary>
		public static int GetRandomIndexByIndipendentChances<T>(IReadOnlyList<Pair<T, float>> pairs)
		{
			return GetRandomItemWithChance<T, Pair<T, float>>(pairs, null);
		}

		public static int GetRandomIndexByIndipendentChances<T, TPair>(List<TPair> pairs) where TPair : Pair<T, float>
		{
			return GetRandomItemWithChance<T, TPair>(pairs, null);
		}

		/// <summary>
		/// Picks an index of the (item, chance) pairs with a probability proportional to the chance,
		/// among the pairs whose item passes the filter (no filter: all of them). Returns -1 when none can be picked.
		/// </summary>
		public static int GetRandomItemWithChance<T, TPair>(IReadOnlyList<TPair> pairs, Predicate<T> filter) where TPair : Pair<T, float>
		{
			if (pairs == null)
			{
				return -1;
			}

			List<float> chances = new List<float>(pairs.Count);
			for (int i = 0; i < pairs.Count; i++)
			{
				TPair pair = pairs[i];
				bool is_valid = pair != null && (filter == null || filter(pair.pPair1));
				chances.Add(is_valid ? pair.pPair2 : 0f);
			}

			return GetRandomIndexByIndipendentChances(chances);
		}
		#endregion

		#region Items
		/// <summary>
		/// A random item of the list, or default_value when the list is null or empty
		/// </summary>
		public static T GetRandomItem<T>(this IList<T> list, T default_value = default(T))
		{
			if (list == null || list.Count == 0)
			{
				return default_value;
			}

			return list[Random.Range(0, list.Count)];
		}

		/// <summary>
		/// A random item of the list other than the last selected one (when the list has more than one),
		/// so the same item doesn't come twice in a row; last_selected_index is updated
		/// </summary>
		public static T GetRandomItem<T>(this IList<T> list, ref int last_selected_index)
		{
			if (list == null || list.Count == 0)
			{
				last_selected_index = -1;
				return default(T);
			}

			int index;
			if (list.Count > 1 && last_selected_index >= 0 && last_selected_index < list.Count)
			{
				index = Random.Range(0, list.Count - 1);
				if (index >= last_selected_index)
				{
					index++;
				}
			}
			else
			{
				index = Random.Range(0, list.Count);
			}

			last_selected_index = index;
			return list[index];
		}
		#endregion

		#region Directions and positions
		/// <summary>
		/// A random unit vector
		/// </summary>
		public static Vector2 GetRandomDirection()
		{
			float angle = Random.Range(0f, 2f * Mathf.PI);
			return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
		}

		/// <summary>
		/// A random point of the circle of the given radius around the origin, evenly spread over its area
		/// </summary>
		public static Vector2 GetRandomPositionInCircle(float radius)
		{
			return Random.insideUnitCircle * radius;
		}

		/// <summary>
		/// A random point around the origin at a distance of radius times a value of the distance range
		/// (e.g. 0..1: anywhere in the circle, 0.5..1: the outer half of the radius)
		/// </summary>
		public static Vector2 GetRandomPositionInCircle(float radius, RangeValue distance_from_center)
		{
			return GetRandomDirection() * (radius * distance_from_center.GetRandomFloat());
		}

		/// <summary>
		/// A random point of the circle slice between the two angles (radians, counter-clockwise from +x),
		/// at a distance of radius times a value of the distance range
		/// </summary>
		public static Vector2 GetRandomPositionInCircleSlice(float radius, RangeValue distance_from_center, float min_angle_radian, float max_angle_radian)
		{
			float angle = Random.Range(min_angle_radian, max_angle_radian);
			return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * (radius * distance_from_center.GetRandomFloat());
		}

		/// <summary>
		/// A random point of the circle slice centred on the direction and angular_width degrees wide,
		/// at a distance of radius times a value of the distance range
		/// </summary>
		public static Vector2 GetRandomPositionInCircleSlice(float radius, RangeValue distance_from_center, Vector2 direction, float angular_width)
		{
			float center_angle = Mathf.Atan2(direction.y, direction.x);
			float half_width = 0.5f * angular_width * Mathf.Deg2Rad;
			return GetRandomPositionInCircleSlice(radius, distance_from_center, center_angle - half_width, center_angle + half_width);
		}
		#endregion
	}
}
