/*
 * Prefab handle for one emotion: it stores a name and the animation moods the emotion supports,
 * and exposes only the mood list.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel.Handle;
using Priterix.Narrative;

namespace Priterix.Family
{
	public class EmotionAsset : PrefabHandle
	{
		[SerializeField] string 					emotion_name_;
		[SerializeField] List<AnimationMoodEnum> 	supported_animation_moods_;


		public List<AnimationMoodEnum> 				pSupportedAnimationMoods 				{ get { return this.supported_animation_moods_; } }

	}
}
