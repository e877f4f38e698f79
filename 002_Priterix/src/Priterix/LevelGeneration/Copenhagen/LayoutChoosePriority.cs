/*
 * Layout priorities centred on Normal at 0, running from -2 to +2.
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Copenhagen {
	public enum LayoutChoosePriority {
		VeryLow = -2,
		Low = -1,
		Normal = 0,
		High = 1,
		VeryHigh = 2,
	}
}
