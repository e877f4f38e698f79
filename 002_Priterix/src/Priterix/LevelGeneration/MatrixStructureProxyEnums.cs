/*
 * Delegate that reports the usability state of a door proxy.
 */
using UnityEngine;

namespace Priterix.LevelGeneration {
	public delegate DoorUsabilityState DoorUsabilityGetDelegate( DoorProxy door_proxy );
}
