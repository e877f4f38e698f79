/*
 * A world-space progress bar for the sanctuary. CreateHUD takes an instance from the prefab
 * handle's pool, registers it with the world-space canvas and shows it. RemoveHUD unregisters it
 * and releases it back to the pool. SetValue needs CreateHUD to have run first, because the bar is
 * null until then.
 */
using UnityEngine;
using Priterix.UI;
using Valrarel.Pool;
using Valrarel.Handle;
using UnityEngine.UI;
using Priterix.Utilities;

namespace Priterix.Sanctuary
{
    public class SanctuaryHUDController : MonoBehaviour, IWorldSpaceUIController
	{
		#region Serialized Private Parameters
		[SerializeField]
		private PrefabHandle hudSliderHandle;
		#endregion

		#region Local Parameters
		private Image hudSlider;
		private bool isActive_;
		#endregion

		#region IWorldSpaceUIController
		public Vector3 GetWorldSpacePosition()
		{
			return transform.position;
		}

		public bool IsActive()
		{
			return isActive_;
		}
		#endregion

		#region Public Functions
		public void SetValue( float value, Color color)
		{
			// GetComponentsInChildren includes the bar root's own Image at index 0, so index 1 is
			// the first Image below it.
			hudSlider.GetComponentsInChildren<Image>()[1].fillAmount = value;
			hudSlider.GetComponentsInChildren<Image>()[1].color = color;
		}

		public void CreateHUD()
		{
			hudSlider = hudSliderHandle.AcquireInstance().GetComponent<Image>();

			WorldSpaceCanvas.sSingleton.AddItem( this, hudSlider.transform );
			ShowHUD();

			isActive_ = true;
		}

		public void ShowHUD()
		{
			hudSlider.gameObject.SetActive( true );
		}

		public void RemoveHUD()
		{
			WorldSpaceCanvas.sSingleton.RemoveItem( this );
			HideHUD();

			isActive_ = false;
		}

		public void HideHUD()
		{
			// The reference is kept after release, so a SetValue after RemoveHUD still writes to
			// the released instance.
			if( hudSlider != null )
			{
				ObjectPool.sSingleton.ReleaseInstance( hudSlider.gameObject );
			}
		}

		public bool DestroyUIWhenNotActive()
		{
			return true;
		}
		#endregion
	}
}
