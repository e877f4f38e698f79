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
				Graphics.Blit(current, destination, post_effect_materials_[i]);
				current = destination;
			}
		}
	}
}
