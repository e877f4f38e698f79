/*
 * Clickable world-space area over an entity that shows a timed mental text bubble above its
 * collider. The area is registered with the world-space UI when the entity becomes busy and
 * removed when it becomes free. A click fetches the entity's current text, replaces any open
 * bubble, and places the new bubble through WorldSpaceCanvas using this object's position. The
 * IUIController members only return null or false, or do nothing.
 */
using System;
using UnityEngine;
using Valrarel.Utilities;
using Priterix.Utilities;
using Priterix.UI;
using Priterix.Player;

namespace Priterix.Narrative
{
	public class MentalBubbleRaiserComponent : MonoBehaviour, IUIElementController, IWorldSpaceClickableAreaUIController, IWorldSpaceUIController
	{
		[SerializeField] EntityEnum 		entity_;
		[SerializeField] float				bubble_duration_;

		Collider2D							collider_;
		MentalTextData 						data_;
		MentalBubbleTextComponent			text_;

		void Awake()
		{
			// The collider drives both the bubble anchor and the reported size, so this object
			// needs a Collider2D.
			this.collider_ = this.GetComponent<Collider2D>();
		}

		public void Click()
		{
			Click (null, null);
		}

		public IUIElementController GetUIElementController()
		{
			return this;
		}

		/// <summary>
		/// When the entity has no text, nothing happens and any open bubble stays.
		/// </summary>
		public void Click(System.Object sender, System.Object parameter)
		{
			data_ = MentalTextManagerComponent.sSingleton.GetTextData (entity_);
			if (data_ != null)
			{
				if (text_ != null)
				{
					// Terminate takes the old bubble off the canvas and destroys it before the new
					// one is acquired.
					text_.Terminate ();
				}
				text_ = Family.FamilyStaticDataContainer.sSingleton.pMentalTextPrefab.AcquireInstance ().GetComponent<MentalBubbleTextComponent> ();
				text_.SetText (this, data_.pText, bubble_duration_);
				WorldSpaceCanvas.sSingleton.AddItem (this, text_.transform);
			}
		}

		public Vector3 GetWorldSpacePosition()
		{
			Vector3 bounds_center = collider_.bounds.center;
			// Top-centre of the collider bounds: the horizontal centre at the highest y.
			return new Vector3 (bounds_center.x, collider_.bounds.max.y, bounds_center.z);
		}

		public bool IsActive()
		{
			return true;
		}

		public Vector2 GetSize()
		{
			// The size comes from the collider's bounds size.
			return ((Vector2)transform.position + collider_.offset).FromCenterSize (collider_.bounds.size).size;
		}


		/// <summary>
		/// A busy entity becomes clickable, and the free event below removes this controller from
		/// the canvas again.
		/// </summary>
		public void OnBecameBusy_EventHandler(System.Object sender, System.Object parameter)
		{
			UIUtility.WorldSpace.AddClickableArea (this);
		}

		public void OnBecameFree_EventHandler(System.Object sender, System.Object parameter)
		{
			WorldSpaceCanvas.sSingleton.RemoveItem (this);
		}

		#region IUIElementController implementation

		public bool DestroyUIWhenNotActive ()
		{
			return true;
		}


		#endregion

		#region IUIController implementation

		public string GetName ()
		{
			return null;
		}

		public UI.UIElement GetUIElement ()
		{
			return null;
		}

		public void Highlighted ()
		{
		}

		public void Dehighlighted ()
		{
		}

		public void Selected ()
		{
		}

		public bool IsEnabled ()
		{
			return false;
		}
			

		public void UIFocusUpdate ()
		{
		}

		public IMenu GetMenu ()
		{
			return null;
		}

		public bool IsHighlighted ()
		{
			return false;
		}


		#endregion


	}
}
