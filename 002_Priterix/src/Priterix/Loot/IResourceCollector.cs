/*
 * Contract for an object that accepts crystal amounts as integers.
 */
using UnityEngine;
using Priterix.VFX;
using Valrarel;
using Priterix.Stat;
using Priterix.GameManager;

namespace Priterix.Loot {
	/// <summary>
	/// 재화 데이터
	/// </summary>
	public interface IResourceCollector {
		void AddCrystal( int value );
	}
}
