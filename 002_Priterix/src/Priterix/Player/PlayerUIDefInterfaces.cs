using UnityEngine;
using Valrarel;
using Priterix.Controller;
using Priterix.LevelGeneration;
using Priterix.Damage;
using Priterix.Effect;
using Priterix.AI;

namespace Priterix.Player {
	public delegate void PlayerMovementEventDelegate( PlayerBase player );
}
