/*
 * Bundles the per-use inputs of a damage effect into one object: owner, damage stat, completion
 * callback, direction, owner-ignore data and critical-hit data. Every property is set only by the
 * constructors.
 */
using UnityEngine;
using Valrarel.Data;

namespace Priterix.Effect
{
	public class DamageEffectDynamicData
	{
		public DamageEffectDynamicData (IDamageOwner damage_owner, IStat damage_stat, DamageDoneDelegate on_damage_done, Vector2 direction, float owner_ignore_duration, int owner_id, bool is_critical = false, float critical_factor = 0)
		{
			this.pDamageOwner = damage_owner;
			this.pOnDamageDone = on_damage_done;
			this.pDamageStat = damage_stat;
			this.pDirection = direction;
			this.pIsCritical = is_critical;
			this.pCriticalFactor = critical_factor;
			this.pOwnerIgnoreDuration = owner_ignore_duration;
			this.pOwnerID = owner_id;
		}

		/// <summary>
		/// Chains to the full constructor with owner-ignore duration 0 and owner id -1, the same
		/// defaults DamageEffectAsset's short CreateEffect uses. The callback, direction and
		/// critical values may also be omitted.
		/// </summary>
		public DamageEffectDynamicData (IDamageOwner damage_owner, IStat damage_stat, DamageDoneDelegate on_damage_done = null, Vector2 direction = default(Vector2), bool is_critical = false, float critical_factor = 0)
            : this(damage_owner, damage_stat, on_damage_done, direction, 0f, -1, is_critical, critical_factor)
		{
		}

		public DamageDoneDelegate pOnDamageDone
		{
			get;
			private set;
		}
		
		public IDamageOwner pDamageOwner
		{
			get;
			private set;
		}
		
		public IStat pDamageStat
		{
			get;
			private set;
		}

		public Vector2 pDirection
		{
			get;
			private set;
		}

		public bool pIsCritical
		{
			get;
			private set;
		}

		public float pCriticalFactor
		{
			get;
			private set;
		}

		public float pOwnerIgnoreDuration
		{
			get;
			private set;
		}

		public int pOwnerID
		{
			get;
			private set;
		}
	}
}
