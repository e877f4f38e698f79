/*
 * Tag asset for layout points, holding the gizmo colour (white by default) and the range radius (0
 * by default, which draws no circle).
 */
using UnityEngine;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class TagPointAsset : ScriptableObject
	{
		[SerializeField]
		private Color gizmo_color_;
		[SerializeField]
		private float gizmo_radius_;

		public TagPointAsset()
		{
			gizmo_color_ = Color.white;
		}

		public Color pGizmoColor
		{
			get
			{
				return gizmo_color_;
			}
		}
		public float pGizmoRadius
		{
			get
			{
				return gizmo_radius_;
			}
		}
	}
}
