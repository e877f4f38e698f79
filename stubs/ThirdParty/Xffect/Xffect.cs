// Stand-in for the Xffect VFX plug-in (Xft): nothing is rendered; an effect keeps its active state, sorting order and layer settings and raises its events.
using System;
using UnityEngine;

namespace Xft
{
	public class XffectComponent : MonoBehaviour
	{
		int sorting_order_;
		bool is_active_;

		public event Action<XffectComponent> OnDeactiving;

		public int SortingOrder
		{
			get { return sorting_order_; }
			set { sorting_order_ = value; }
		}

		public bool IsActive
		{
			get { return is_active_; }
		}

		public void Active()
		{
			gameObject.SetActive(true);
			is_active_ = true;
		}

		public void DeActive()
		{
			is_active_ = false;
			if (OnDeactiving != null)
			{
				OnDeactiving(this);
			}
			gameObject.SetActive(false);
		}
	}

	public class EffectLayer : MonoBehaviour
	{
		public Vector3 BoxSize = Vector3.one;
	}
}
