using UnityEngine;
#if UNITY_UGUI
using UnityEngine.UI;
#endif
using System.Collections.Generic;
using Valrarel.Data;

namespace Valrarel.Utilities
{
	#if UNITY_UGUI
	public static class CanvasExtensions
	{
		static List<RectTransform> rect_list = new List<RectTransform>();

		public static void ForceUpdateCanvas(this Canvas trans)
		{
			trans.transform.ForEachChildren(3, (Transform child)=>
			    {
					child.GetComponents<RectTransform>(rect_list);

					for(int i = 0; i < rect_list.Count; ++i)
					{
						rect_list[i].ForceUpdateCanvasSingle();
					}
				}
			);
		}

		public static void ForceUpdateCanvasSingle(this RectTransform trans)
		{
			ILayoutElement layout_element = trans.GetComponent<ILayoutElement> ();

			if (layout_element != null)
			{
				LayoutRebuilder.ForceRebuildLayoutImmediate (trans);
			}			
		}
	}
	#endif
}
