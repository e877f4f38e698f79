/*
 * Door usability outcomes, plus door and path flag types.
 */
using System;

namespace Priterix.LevelGeneration {
	public enum DoorUsabilityState {
		OK,
		PackUsed,
		Used,
		DirectionNotMatch,
		DoorTypeNotMatch,
		PathTypeNotMatch
	}

	[Flags]
	public enum DoorTypeEnum {
		Entrance = 0x01,
		Exit = 0x02,
		/// <summary>
		/// Both is Entrance | Exit (1 | 2 = 3), so a flag test for either bit succeeds on it.
		/// </summary>
		Both = 0x03
	};

	[Flags]
	public enum PathTypeEnum {
		None = 0x00,
		MainPath = 0x01,
		SidePath = 0x02
	}
}
