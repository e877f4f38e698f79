/*
 * Bergson's power pool: the burning patch John leaves on the ground (the shield slam's fire rune,
 * and each piece of the shield dash's fire trail). Its circle weapon burns what stands in it for
 * the given duration, then the pool goes back to the object pool. The trail's pieces share one
 * owner id, so a target standing on several of them is hit once per ignore duration.
 */
using UnityEngine;
using Valrarel.Data;
using Valrarel.Pool;
using Priterix.Effect;
using Priterix.Player;
using Priterix.Utilities;
using Priterix.Weapon;

public class BergsonPowerPool : MonoBehaviour, IDamageOwner
{
	#region serialized

	[SerializeField]
	private CircleWeaponComponent weapon_;

	#endregion

	#region private

	private float duration_;
	private float start_time_;
	private bool is_burning_;

	#endregion

	#region public

	public void Initialize(PlayerBase owner, float duration, StatAssetBase damage_stat)
	{
		StartBurning(owner, duration, damage_stat, 0f, -1);
	}

	public void Initialize(float duration, StatAssetBase damage_stat, int owner_id, float owner_ignore_duration)
	{
		StartBurning(this, duration, damage_stat, owner_ignore_duration, owner_id);
	}

	#endregion

	private void StartBurning(IDamageOwner owner, float duration, StatAssetBase damage_stat, float owner_ignore_duration, int owner_id)
	{
		duration_ = duration;
		start_time_ = Time.pPlayer.pTime;
		is_burning_ = true;

		weapon_.EnableWeapon(EffectUtility.CommonEffectAdapter(
			new DamageEffectDynamicData(owner, damage_stat, null, Vector2.zero, owner_ignore_duration, owner_id)));
	}

	private void Update()
	{
		if (is_burning_ && Time.pPlayer.pTime - start_time_ >= duration_)
		{
			is_burning_ = false;
			weapon_.DisableWeapon();
			ObjectPool.sSingleton.ReleaseInstance(gameObject);
		}
	}

	#region IDamageOwner

	public DamageOwnerCategoryEnum GetOwnerType()
	{
		return DamageOwnerCategoryEnum.Player;
	}

	public MonoBehaviour GetMainComponent()
	{
		return this;
	}

	#endregion
}
