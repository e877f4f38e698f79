// The common part of the melee weapons: the layers they hit, the effect package they apply, and the colliders they just hit (not hit again for a while).
using System.Collections.Generic;
using UnityEngine;
using Priterix.Effect;

namespace Priterix.Weapon
{
	public abstract class MeleeWeaponComponentBase : MonoBehaviour, IEffectPackageAcceptor
	{
		#region Fields

		[SerializeField]
		private List<CombatLayer> sensible_layers_ = new List<CombatLayer>();

		[SerializeField]
		private EffectAssetPackage effect_package_;

		// How far from its pivot (the parent) the weapon is put in the direction of the attack.
		[SerializeField]
		private float aim_radius_;

		private EffectAssetPackage default_effect_package_;

		private bool is_default_effect_package_set_;

		private int sensible_layer_masks_;

		private bool is_sensible_layer_masks_valid_;

		private Transform transform_;

		protected List<Collider2D> invincible_colliders_ = new List<Collider2D>();

		protected List<float> invincible_colliders_time_ = new List<float>();

		#endregion

		#region Properties

		public Transform pTransform
		{
			get
			{
				if (transform_ == null)
				{
					transform_ = transform;
				}
				return transform_;
			}
		}

		public EffectAssetPackage pEffectPackage { get { return effect_package_; } }

		public float pAimRadius
		{
			get { return aim_radius_; }
			set { aim_radius_ = value; }
		}

		public Vector2 pDirection { get; private set; }

		public int pSensibleLayerMasks
		{
			get
			{
				if (!is_sensible_layer_masks_valid_)
				{
					UpdateSensibleLayerMasks();
				}
				return sensible_layer_masks_;
			}
		}

		#endregion

		#region Methods

		private void UpdateSensibleLayerMasks()
		{
			sensible_layer_masks_ = 0;
			for (int i = 0; i < sensible_layers_.Count; ++i)
			{
				sensible_layer_masks_ |= Layers.CombatLayerToInt(sensible_layers_[i]);
			}
			is_sensible_layer_masks_valid_ = true;
		}

		private void KeepDefaultEffectPackage()
		{
			if (!is_default_effect_package_set_)
			{
				default_effect_package_ = effect_package_;
				is_default_effect_package_set_ = true;
			}
		}

		/// <summary>Turns the weapon to a direction: it stands at the aim radius from its pivot, that way.</summary>
		public void SetDirection(Vector2 direction)
		{
			pDirection = direction.normalized;

			Transform pivot = pTransform.parent;
			if (pivot != null)
			{
				Vector3 position = pivot.position + (Vector3)(aim_radius_ * pDirection);
				position.z = pTransform.position.z;
				pTransform.position = position;
			}
		}

		public void SetEffectPackage(EffectAssetPackage effect_package)
		{
			KeepDefaultEffectPackage();
			effect_package_ = effect_package;
		}

		public void ChangeToDefaultEffectPackage()
		{
			KeepDefaultEffectPackage();
			effect_package_ = default_effect_package_;
		}

		protected virtual void Awake()
		{
			transform_ = transform;
			KeepDefaultEffectPackage();
			UpdateSensibleLayerMasks();
		}

		#endregion
	}
}
