// A stencil mask: while enabled it holds one of the MaterialStaticDataContainer's mask slots and its renderer writes that slot's stencil bit.
using UnityEngine;

namespace Priterix.MaterialsAndShaders
{
	[ExecuteInEditMode]
	public class MaskComponent : MonoBehaviour
	{
		#region Constants

		public const string kStencilWriteValuePropertyName = "stencil_write_value_";

		#endregion

		#region Fields

		[SerializeField]
		private string mask_unique_name_;

		[SerializeField]
		private Renderer mask_renderer_;

		private int mask_index_ = -1;

		#endregion

		#region Properties

		public string pMaskUniqueName { get { return mask_unique_name_; } }

		/// <summary>The mask slot held, -1 while not registered.</summary>
		public int pMaskIndex { get { return mask_index_; } }

		public bool pIsRegistered { get { return mask_index_ >= 0; } }

		/// <summary>The stencil bit this mask writes, 0 while not registered.</summary>
		public int pStencilBit { get { return pIsRegistered ? 1 << mask_index_ : 0; } }

		#endregion

		#region Methods

		private void OnEnable()
		{
			MaterialStaticDataContainer container = MaterialStaticDataContainer.sSingleton;
			if (container == null)
			{
				return;
			}

			mask_index_ = container.RegisterMask(this);
			if (mask_renderer_ != null && pIsRegistered)
			{
				mask_renderer_.material.SetInt(kStencilWriteValuePropertyName, pStencilBit);
			}
		}

		private void OnDisable()
		{
			MaterialStaticDataContainer container = MaterialStaticDataContainer.sSingleton;
			if (container != null && pIsRegistered)
			{
				container.UnregisterMask(this);
			}
			mask_index_ = -1;
		}

		#endregion
	}
}
