/*
 * Stores settings for drawing a pair field: the two sub-property names, a line count, and a
 * fraction for the first property.
 */
using UnityEngine;

namespace Valrarel
{
	public class PairPropertyDrawerAttribute : PropertyAttribute
	{
		public string pFirstItemName { get; private set; }
		public string pSecondItemName { get; private set;  }
		public int pLineCount { get; private set; }
		public float pFirstPropertyFraction { get; private set; }
		
		/// <summary>
		/// The short form targets Pair's own serialized fields pair1_ and pair2_; the fraction
		/// defaults to 0.6.
		/// </summary>
		public PairPropertyDrawerAttribute(int line_count, float first_property_fraction = 0.6f)
			: this("pair1_", "pair2_", line_count, first_property_fraction)
		{
		}
		
		public PairPropertyDrawerAttribute(string first_item_name, string second_item_name, int line_count, float first_property_fraction = 0.6f)
		{
			this.pFirstItemName = first_item_name;
			this.pSecondItemName = second_item_name;
			this.pLineCount = line_count;
			this.pFirstPropertyFraction = first_property_fraction;
		}
	}
}
