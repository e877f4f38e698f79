/*
 * Runs the shielded ray phase. On start it spawns a shield child from a pool and subscribes to the
 * shield's death, and it turns off the body collider, hit animation and physical damage until
 * Exit. Each ANIMATION_SHOOT notification fires a ring of rays and counts one volley, while Update
 * drifts the boss in random directions. The state ends with STOP once the random volley target is
 * reached and tells the shield IS_TOUCHING, or it ends with IS_HIT if the shield dies first.
 */
using UnityEngine;
using Valrarel;
using ZenraRen;
using Valrarel.Data;
using Priterix;
using Priterix.Effect;
using Priterix.Enemy;

class NoharRayAttackState : EnemyAttackShootState
{
    private Nohar enemy_;
    [ExposeField]
    private RangeValue ray_count_;
    [ExposeField]
    private RangeValue attack_count_;
    [ExposeField]
    private float move_around_speed_;
    [ExposeField]
    private float move_around_duration_;
    /// <summary>
    /// Starts at zero, so the boss does not drift until ChangeMove first runs.
    /// </summary>
    private Vector2 random_direction_;
    private float move_time_;
    private int attack_count_target_;
    /// <summary>
    /// Volleys fired since Enter, compared against attack_count_target_ in Update.
    /// </summary>
    private int counter_ = 0;
    private GameObject shield_obj_;
    private HFSMComponent shield_hfsm_;

    protected override RangeWeaponComponent pRangeWeapon { get {  return enemy_.pRayWeapon; } }

    public NoharRayAttackState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();
        enemy_ = pGameObjectTransform.GetComponent<Nohar>();
        random_direction_ = Vector2.zero;

        // Replaces the inherited stats so the rays use the secondary attack damage stat.
        damage_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.SecondaryAttackDamage);
        push_speed_stat_ = enemy_.pStatsComponent.FindStat(Priterix.Stat.StatEnum.PrimaryAttackPushSpeed);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);
        enemy_.pBodyCollider.enabled = false;
        enemy_.SetIsHitAnimationEnabled(false);
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(false);
        counter_ = 0;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        base.Exit(event_code, sender, event_parameters);
        if (shield_obj_ != null)
            shield_obj_.GetComponent<EnemyBase>().OnEnteredDieState -= Enemy_OnEnteredDieState;
        enemy_.pBodyCollider.enabled = true;
        enemy_.SetIsHitAnimationEnabled(true);
        enemy_.pHealthComponent.SetPhysicalDamageEnabled(true);
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // Parenting to the boss makes the shield follow its drift.
        shield_obj_ = enemy_.pShield.AcquireInstance();
        shield_obj_.transform.position = enemy_.pShieldPosition.position;
        shield_obj_.transform.SetParent(enemy_.transform);

        var shield_component = shield_obj_.GetComponent<EnemyBase>();
        shield_hfsm_ = shield_obj_.GetComponent<HFSMComponent>();

        // The handler ends the attack early when the shield dies.
        shield_component.OnEnteredDieState += Enemy_OnEnteredDieState;

        enemy_.pAnimator.Play(EnemyAnimationStates.Nohar.sRay, 0, 0f);
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        attack_count_target_ = attack_count_.GetRandomInt();
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notificationType = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notificationType == Priterix_NotificationsEnum.ANIMATION_SHOOT)
        {
            Shoot();
            counter_++;
        }
    }

    public void Shoot()
    {
        // Rays are spread evenly from a random start angle of 0 to 179 degrees, 360 / count
        // degrees apart.
        int count = ray_count_.GetRandomInt();
        Vector2 direction = Vector2.right;
        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, Random.Range(0, 180)), Vector3.one);
        direction = matrix * direction;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, 360f / count), Vector3.one);
        for (int i = 0; i < count; i++)
        {
            // Rotation comes before the shot, so the first ray leaves one step past the start
            // angle.
            direction = matrix * direction;
            pRangeWeapon.SetDirection(direction);
            // Each ray gets a random factor between 0.8 and 1.2 as its third argument.
            pRangeWeapon.Shoot(Priterix.Utilities.EffectUtility.CommonEffectAdapter(pEnemy as Nohar, null, damage_stat_, direction, push_speed_stat_.GetValue(), null), direction, Random.Range(0.8f, 1.2f));
        }
    }

    private void ChangeMove()
    {
        // The components are not normalized, so drift speed ranges from zero up to about 1.41
        // times move_around_speed_.
        random_direction_.Set(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        move_time_ = Time.pEnemy.pTime;
    }

    protected override void Update()
    {
        base.Update();
        enemy_.pMovementComponent.AddSpeed(move_around_speed_ * random_direction_);
        if(Time.pEnemy.pTime - move_time_ >= move_around_duration_)
        {
            ChangeMove();
        }

        // With a target of 3, the phase ends on the update after the third ANIMATION_SHOOT.
        if(counter_ >= attack_count_target_)
        {
            shield_hfsm_.PushEvent((int)Priterix_EventsEnum.IS_TOUCHING);
            enemy_.pAurora.Play("End");
            PushEvent((int)Priterix_EventsEnum.ANIMATION_COMPLETE);
        }
    }

    private void Enemy_OnEnteredDieState(EnemyBase enemy)
    {
        PushEvent((int)Priterix_EventsEnum.IS_HIT);
        enemy_.pAurora.Play("End");
    }
}
