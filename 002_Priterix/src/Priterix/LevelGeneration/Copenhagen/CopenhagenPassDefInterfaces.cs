/*
 * Callback signatures for the Copenhagen layout stage: two receive the matrix pass data, one after
 * layout orders are handled and one when a layout is chosen, and a parameterless one signals that
 * layout is done.
 */
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Environment;
using UnityEngine;
using Valrarel;
using Priterix.Stat;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.InputHandling;
using Priterix.Loot;
using Priterix.LevelGeneration.Merovingian;
using Priterix.Hazard;
using Priterix.Enemy;
using Priterix.Inventory;

namespace Priterix.LevelGeneration.Copenhagen {
	public delegate void LayoutOrdersHandledDelegate( CopenhagenMatrixPassData data );
	public delegate void LayoutChooseDelegate( CopenhagenMatrixPassData data );
	public delegate void LayoutDoneDelegate();
}
