/*
 * Whether matrix pass data loads immediately or on the first update.
 */
using UnityEngine;
using Priterix.Effect;

namespace Priterix.LevelGeneration {
	public enum MatrixPassDataLoadTimeEnum {
		Immediate,
		FirstUpdate
	}
}
