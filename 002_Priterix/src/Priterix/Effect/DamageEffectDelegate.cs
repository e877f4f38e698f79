/*
 * Callback signatures for damage and dodge events; each passes the affected component and the
 * damage effect, and the done callback also passes the applied damage and whether the target died.
 */
using UnityEngine;

namespace Priterix.Effect {
	public delegate void DamageNotificationDelegate( MonoBehaviour damagedOwnerComponent , DamageEffect damageEffect, float applyedDamagePoint );
	public delegate void DamageDoneDelegate( MonoBehaviour damaged_component , DamageEffect damage_effect, float applied_damage, bool is_dead);
	public delegate void DodgeNotificationDelegate( MonoBehaviour damagedOwnerComponent , DamageEffect damageEffect );
}
