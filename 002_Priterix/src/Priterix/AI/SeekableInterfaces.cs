/*
 * Defines the interface an object implements so seeking AI can target it, with separate move and
 * hit transforms, and delegate shapes for comparing, checking and validating seek targets.
 */
using UnityEngine;

namespace Priterix.AI {
	public delegate void EscortConclusionDelegate();
	public enum SeekableType {
		Player = 0,
		NPC = 1,
		Enemy = 2,
	}
	public interface ISeekable {
		SeekableType GetSeekableType();
		bool GetIsSeekableNow();
		Transform GetMoveTransform();
		Transform GetHitTransform();
		float GetAgroModifier();
		void NotifyBeingTargeted( bool state );
	}
	public delegate int TargetForSeekComparison( ISeekable a, ISeekable b );
	public delegate bool TargetSeekableCheck();
	public delegate bool TargetValidForSeekCheck( ISeekable target );
}
