/*
 * Boss stinger attack object. OnAqcuired_EventHandler plays the Start animation and builds a
 * damage adapter with this object as owner. AnimationShoot fires the line weapon with that
 * adapter, so it must run after the handler, and AnimationEnd returns the object to the pool. It
 * reports itself as a Boss damage owner.
 */
using UnityEngine;
using Priterix;
using Priterix.Effect;
using Valrarel.Pool;

using Priterix.Utilities;
using Valrarel.Utilities;
using Valrarel.Data;

public class ScorpionStinger : MonoBehaviour, IDamageOwner
{
    [SerializeField] LineWeapon line_weapon_;
    [SerializeField] Animator animator_;

    [SerializeField] StatNodeReference damage_stat_;

    EffectAdapterDelegate adapter_;

    void AnimationShoot()
    {
        line_weapon_.Shoot(adapter_);
    }
    void OnAqcuired_EventHandler(object sender, object parameter)
    {
        animator_.Play("Start");
        adapter_ = EffectUtility.CommonEffectAdapter(this, null, damage_stat_, Vector2.zero, 0f);
    }

    void AnimationEnd()
    {
        ObjectPool.sSingleton.ReleaseInstance(gameObject);
    }

    public DamageOwnerCategoryEnum GetOwnerType()
    {
        return DamageOwnerCategoryEnum.Boss;
    }

    public MonoBehaviour GetMainComponent()
    {
        return this;
    }
}
