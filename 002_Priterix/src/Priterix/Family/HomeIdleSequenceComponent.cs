/*
 * Per-idle settings on a sequence prefab. They hold the mood that FamilyStaticDataContainer uses
 * to filter idles, a floor value, and mental text packages that are offered only while the idle
 * runs.
 */
using System;
using UnityEngine;
using Valrarel;
using Priterix.Narrative;
using Valrarel.Handle;

namespace Priterix.Family
{
	[RequireComponent (typeof (SequenceComponent))]
	[LightComponent]
	public class HomeIdleSequenceComponent : MonoBehaviour
	{
		[SerializeField] AnimationMoodEnum			mood_;
		[SerializeField] HomeIdleFloorEnum			floor_;
		[SerializeField] MentalTextEventPackage[]	mental_text_packages_;

		public AnimationMoodEnum pMood		{ get { return this.mood_; } }
		public HomeIdleFloorEnum pFloor		{ get { return this.floor_; } }

		public void OnIdleStart_EventHandler(System.Object sender, System.Object parameter)
		{
			// Registers each package with the gatherer when the idle starts. The terminate handler
			// removes the same packages, so the two events must come in pairs.
			for (int index = 0; index < mental_text_packages_.Length; ++index)
			{
				MentalTextGathererProceduralEvent.AddPackage (mental_text_packages_ [index]);
			}
		}

		public void OnIdleTerminate_EventHandler(System.Object sender, System.Object parameter)
		{
			for (int index = 0; index < mental_text_packages_.Length; ++index)
			{
				MentalTextGathererProceduralEvent.RemovePackage (mental_text_packages_ [index]);
			}
		}

	}
}
