/*
 * Goblin throw attack: it restarts the attack animation and gives the base throw state the
 * goblin's Throw and effect package. It also supplies an effect adapter built from damage_value_
 * and the enemy's primary attack push speed stat, which is looked up once during InitializeState.
 */
using Valrarel;
using Valrarel.Data;
using ZenraRen;
using UnityEngine;

using Priterix.Effect;
using Priterix.Utilities;
using Priterix.Enemy;
using Priterix.Stat;

public class VomiterGoblinAttackState : EnemyAttackThrowState
{
    /// <summary>
    /// Casts pEnemy to VomiterGoblin, so this state only fits that enemy type.
    /// </summary>
    override protected Priterix.Throw pThrow { get { return (pEnemy as VomiterGoblin).pAttackThrow; } }
    override protected EffectAssetPackage pEffectPackage { get { return (pEnemy as VomiterGoblin).pAttackEffectPackage; } }
    override protected EffectAdapterDelegate pEffectAdapter
    {
        get
        {
            // The adapter is built anew on each read, so the push speed stat's current value is
            // used every time and no damage source is given.
            return EffectUtility.CommonEffectAdapter(
                (IDamageOwner)pEnemy,
                null,
                damage_value_,
                Vector2.zero,
                push_speed_stat_.GetValue(),
                null
                );
        }
    }

    [ZenraRen.ExposeField]
    private RangeValue damage_value_;
    private IStat push_speed_stat_;

    public override void InitializeState()
    {
        base.InitializeState();

        push_speed_stat_ = pEnemy.pStatsComponent.FindStat(StatEnum.PrimaryAttackPushSpeed);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // The animation is restarted from time 0 before the base state's own first-update setup
        // runs.
        pEnemy.pAnimator.Play(EnemyAnimationStates.sAttack, 0, 0f);

        base.BeforeFirstUpdate(event_code, sender, event_parameters);

    }
}
