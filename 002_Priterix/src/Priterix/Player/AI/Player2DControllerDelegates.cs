/*
 * Parameterless callback signature that signals an AI job has finished.
 */
using Priterix.Enemy;
using Priterix.Loot;

namespace Priterix.Player.AI {
	public delegate void AIJobDoneDelegate();
}
