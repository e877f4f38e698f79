/*
 * Keeps at most one pooled emotion instance parented to this entity, and SetEmotion swaps it for
 * another.
 */
using UnityEngine;
using Valrarel.Data;
using Valrarel;
using Valrarel.Pool;

namespace Priterix.Family
{
	public class EntityEmotionComponent : MonoBehaviour
	{
		EmotionComponent		current_emotion_;

		public void SetEmotion (EmotionAsset emotion_asset)
		{
			{
				// The previous instance goes back to the pool first, so passing null simply clears
				// the emotion.
				if (current_emotion_ != null)
				{
					ObjectPool.sSingleton.ReleaseInstance (current_emotion_.gameObject);
					current_emotion_ = null;
				}

				if (emotion_asset != null)
				{
					GameObject emotion_instance = emotion_asset.AcquireInstance ();
					emotion_instance.transform.SetParent (this.transform);
					// Centres the new instance on the entity.
					emotion_instance.transform.localPosition = Vector2.zero;
					current_emotion_ = emotion_instance.GetComponent<EmotionComponent> ();
				}
			}
		}
	}
}
