/*
 * Callback signatures for a finished sequence component, and for an action that involves an entity
 * component and a sequence.
 */
using UnityEngine;
using Valrarel;
using Priterix.LevelGeneration;
using Priterix.Enemy;
using Priterix.Player;
using Priterix.GameManager;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Stat;

namespace Priterix.Narrative {
		public delegate void SequenceFinishedDelegate(SequenceComponent sequence_component );
		public delegate void EntitySequenceActionDelegate( EntityComponent entity_component, SequenceComponent sequence );
}
