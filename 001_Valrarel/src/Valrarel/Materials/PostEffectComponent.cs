/*
 * Runs the camera image through each material in turn, feeding every output into the next blit.
 */
using UnityEngine;

namespace Valrarel.Materials
{
	[ExecuteInEditMode]
	public class PostEffectComponent : MonoBehaviour
	{
		[SerializeField]
		Material[] post_effect_materials_;
		[SerializeField]
		FilterMode filter_mode_;

		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			source.filterMode = filter_mode_;
			RenderTexture current = source;
			for(int i = 0; i < post_effect_materials_.Length; ++i)
			{
				// Only the last pass writes to destination. With three materials: source→t1,
				// t1→t2, t2→destination, with t1 freed after the second blit and t2 after the
				// third. With no materials, nothing is drawn.
				RenderTexture target = (i == post_effect_materials_.Length - 1) ? destination : RenderTexture.GetTemporary(source.width, source.height, 0, source.format);
				Graphics.Blit(current, target, post_effect_materials_[i]);
				if(current != source) RenderTexture.ReleaseTemporary(current);
				current = target;
			}
		}
	}
}
