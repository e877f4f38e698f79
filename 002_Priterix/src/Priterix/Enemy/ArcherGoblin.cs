/*
 * Adds a bow to the base enemy: it holds the range weapon, the weapon's animator and the aim
 * duration range that the aiming state reads. Each time components are acquired, it binds the
 * weapon's animation events to the same HFSM. On a hit, it passes the damage effect to the hit
 * sound handler after the base handling.
 */
using UnityEngine;

using Priterix.Animation;
using Priterix.Effect;


using Valrarel;
using Valrarel.Utilities;
using ZenraRen;

namespace Priterix.Enemy
{
public class ArcherGoblin : EnemyBase
{
    [SerializeField]
    private RangeWeaponComponent m_attackRangeWeapon = null;
    [SerializeField]
    private Animator weapon_animator_ = null;
    /// <summary>
    /// The default aim time is drawn at random between 0.5 and 1.0.
    /// </summary>
    [SerializeField]
    private RangeValue aim_duration_ = new RangeValue(0.5f, 1.0f);

    public RangeWeaponComponent pAttackRangeWeapon { get { return this.m_attackRangeWeapon; } }
    public Animator pWeaponAnimator { get { return this.weapon_animator_; } }
    public RangeValue pAimDuration { get { return this.aim_duration_; } }

    protected override void AcquireComponentsEverytime()
    {
        base.AcquireComponentsEverytime();
        // Without this binding, animation events raised on the weapon object would not reach
        // pHFSM; it is repeated on every acquisition along with the base work.
        this.m_attackRangeWeapon.GetComponent<AnimationEventToHFSMComponent>().Initialize(this.pHFSM);
    }

    protected override void OnHit(MonoBehaviour damagedComponent, DamageEffect damageEffect, float applyedDamagePoint)
    {
        base.OnHit(damagedComponent, damageEffect, applyedDamagePoint);

        this.pFMODEventHandler.CommonHit(damageEffect);
    }

    protected override void EnemyOnBecameVisible()
    {
        base.EnemyOnBecameVisible();
    }
}
}
