// Makes some materials draw only inside (or only outside) some masks: the materials manager reads its stencil values each frame.
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.MaterialsAndShaders
{
	[ExecuteInEditMode]
	public class MaterialMaskerComponent : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private List<Material> materials_ = new List<Material>();

		[SerializeField]
		private List<MaskComponent> masks_ = new List<MaskComponent>();

		[SerializeField]
		private bool is_drawn_inside_masks_ = true;

		#endregion

		#region Properties

		public List<Material> pMaterials { get { return materials_; } }

		#endregion

		#region Methods

		/// <summary>
		/// The stencil read mask holds the bits of the masks in use; the pass value asks for them set (inside) or clear (outside).
		/// </summary>
		public void GetStencilValues(out int mask, out int pass)
		{
			mask = 0;
			for (int i = 0; i < masks_.Count; i++)
			{
				if (masks_[i] != null)
				{
					mask |= masks_[i].pStencilBit;
				}
			}
			pass = is_drawn_inside_masks_ ? mask : 0;
		}

		private void OnEnable()
		{
			MaterialStaticDataContainer container = MaterialStaticDataContainer.sSingleton;
			if (container != null)
			{
				container.RegisterMaterialMasker(this);
			}
		}

		private void OnDisable()
		{
			MaterialStaticDataContainer container = MaterialStaticDataContainer.sSingleton;
			if (container != null)
			{
				container.UnregisterMaterialMasker(this);
			}
		}

		#endregion
	}
}
