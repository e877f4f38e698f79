/*
 * Callback signature raised with the player concerned by a movement event.
 */
using UnityEngine;
using Valrarel;
using Priterix.LevelGeneration;
using Priterix.Effect;
using Priterix.AI;

namespace Priterix.Player {
	public delegate void PlayerMovementEventDelegate( PlayerBase player );
}
