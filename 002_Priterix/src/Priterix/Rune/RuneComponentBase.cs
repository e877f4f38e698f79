// A rune lying in the level: the player walks over it to slot it into the rune manager, which changes one of the player's attacks.
using UnityEngine;
using Plugins.Physics;
using Priterix.Player;

namespace Priterix.Rune
{
	public class RuneComponentBase : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		private RuneTypeEnum rune_type_;

		[SerializeField]
		private RuneSlotEnum slot_;

		[SerializeField]
		private Sprite icon_;

		[SerializeField]
		private string name_;

		[SerializeField]
		private string description_;

		[SerializeField]
		private Color color_ = Color.white;

		[SerializeField]
		private float collider_radius_ = 1.25f;

		[SerializeField]
		private GameObject visual_;

		private bool is_added_;

		#endregion

		#region Properties

		public RuneTypeEnum pRuneEnum { get { return rune_type_; } }
		public Sprite pIcon { get { return icon_; } }
		public string pName { get { return name_; } }
		public string pDescription { get { return description_; } }
		public Color pColor { get { return color_; } }
		public bool pIsAdded { get { return is_added_; } }

		#endregion

		#region Methods

		public void Initialize(RuneTypeEnum rune_type, RuneSlotEnum slot, Sprite icon, string rune_name, string description, Color color, float collider_radius)
		{
			rune_type_ = rune_type;
			slot_ = slot;
			icon_ = icon;
			name_ = rune_name;
			description_ = description;
			color_ = color;
			collider_radius_ = collider_radius;

			CircleCollider2D circle_collider = GetComponent<CircleCollider2D>();
			if (circle_collider != null)
			{
				circle_collider.radius = collider_radius_;
			}

			SetOnGround(true);
		}

		public RuneSlotEnum GetRuneSlot()
		{
			return slot_;
		}

		/// <summary>Called by the rune manager once the rune is slotted: it leaves the ground.</summary>
		public virtual void Added()
		{
			is_added_ = true;
			SetOnGround(false);
		}

		/// <summary>Called by the rune manager when the rune leaves its slot: it lies where the runes were carried.</summary>
		public virtual void Droped(Transform runes_parent)
		{
			is_added_ = false;
			if (runes_parent != null)
			{
				transform.position = runes_parent.position;
			}
			SetOnGround(true);
		}

		public void TriggerComponent_OnEnter(object sender, object parameter)
		{
			Collider2D collider_2d = parameter as Collider2D;
			if (is_added_ || collider_2d == null)
			{
				return;
			}

			PlayerBase player = collider_2d.GetComponentInParent<PlayerBase>();
			if (player != null)
			{
				player.pRuneManager.AddRune(this);
			}
		}

		private void SetOnGround(bool is_on_ground)
		{
			if (visual_ != null)
			{
				visual_.SetActive(is_on_ground);
			}

			TriggerComponent trigger = GetComponent<TriggerComponent>();
			if (trigger != null)
			{
				trigger.SetEnabled(is_on_ground);
			}
		}

		#endregion
	}
}
