/*
 * Drives a thrown egg from pool acquisition to removal. On each acquisition it refills health and
 * restarts a timer. Update then moves the egg from Idle to Charged at half of spawn_time_ and
 * starts hatching at spawn_time_; the Animation* callbacks create the baby and finish the egg.
 * When the egg is killed it plays the Die animation, then AnimationDie pushes Die into the egg's
 * state machine, whose die state calls Destruction to drop loot. Both paths end in Done, and
 * listeners learn of the egg's death, the hatching and the baby's death through three events.
 */
using Valrarel.Pool;
using Priterix;
using Priterix.Effect;
using Valrarel.FMOD;
using Priterix.MaterialsAndShaders;
using Priterix.Stat;
using Priterix.Sound;
using Priterix.Utilities;
using Priterix.VFX;
using Priterix.VFX.Throw;
using Valrarel.Handle;
using Priterix.Loot;
using UnityEngine;
using UnityEngine.Events;
using Priterix.Enemy;

public class ScorpionEgg : MonoBehaviour, IThrowable
{

    enum State
    {
        Idle,
        Charged,
        Spawned
    }

    public delegate void ScorpionEggDelegate(ScorpionEgg scorpion_egg);

    /// <summary>
    /// Enemy-clock time at which the egg was created or last acquired. Update measures both the
    /// charge delay and the hatch delay from it.
    /// </summary>
    float star_time_;

    Transform transform_;

    /// <summary>
    /// Seconds from acquisition to hatching. Charging starts at half of this, so 4 gives Charge at
    /// 2 s and Spawn at 4 s.
    /// </summary>
    [SerializeField]
    float spawn_time_;

    [SerializeField]
    HealthComponent health_component_;

    [SerializeField]
    LootDropperComponent loot_dropper_component_;

    [SerializeField]
    ZenraRen.HFSMComponent   hfsm_component_;

    [SerializeField]
    MaterialPropertyBlockSetterComponent material_medium_;

    [SerializeField]
    Sprite    corpse_sprite_;

    [SerializeField]
    Valrarel.Handle.PrefabHandle baby_scorpion_;

    [SerializeField]
    Valrarel.FMOD.FMODEvent destruction_fmod_event_;

    [SerializeField]
    Priterix.Stat.StatComponent  stat_component_;

    [SerializeField]
    Animator   animator_;

    [SerializeField]
    CircleCollider2D   collider_;

    Priterix.Enemy.EnemyBase spawned_scorpion_;
    public Priterix.Enemy.EnemyBase pSpawnedScorpion { get { return spawned_scorpion_; } }

    /// <summary>
    /// Stored by OnDie so that AnimationDie can hand the killing effect to the state machine once
    /// the die animation has played.
    /// </summary>
    Priterix.Effect.DamageEffect on_die_damage_effect_;
    
    State state_;

    /// <summary>
    /// Set when hatching begins, so that ThrowEnded does not replace the Spawn animation with Idle.
    /// It is cleared on each acquisition.
    /// </summary>
    bool spawn_started = false;

    public event ScorpionEggDelegate EggOnDie;
    public event ScorpionEggDelegate EggOnSpawned;
    public event ScorpionEggDelegate OnScorpionDie;

    public float pSpawnTime { get { return spawn_time_; }
		set { spawn_time_ = value; }}

    /// <summary>
    /// Runs once per pooled instance. It wires the effect receiver and health callbacks and builds
    /// the state machine. Removing each handler before adding it keeps a handler from being
    /// attached twice if this runs again.
    /// </summary>
    public void Initialize_OnCreated_EventHandler(object sender, object parameter)
    {
        transform_ = GetComponent<Transform>();
        collider_ = GetComponent<CircleCollider2D>();
        var effect_receiver = GetComponent<EffectReceiver>();
        
        effect_receiver.Initialize();

        health_component_.Initialize_OnCreated(this, stat_component_, GetComponent<EffectReceiver>(), hfsm_component_);

        health_component_.OnHit -= OnDamage;
        health_component_.OnHit += OnDamage;
        health_component_.OnDie -= OnDie;
        health_component_.OnDie += OnDie;

        hfsm_component_.InitializeHFSM();

        star_time_ = Time.pEnemy.pTime;
        state_ = State.Idle;
    }

    /// <summary>
    /// Runs each time the egg is taken from the pool. It refills health to the HealthMaximum stat,
    /// restarts the hatch timer and leaves the collider off until ThrowEnded.
    /// </summary>
    public void Initialize_OnAcquired_EventHandler(object sender, object parameter)
    {
        health_component_.Initialize(stat_component_.FindStat(StatEnum.HealthMaximum).GetValue());

        hfsm_component_.PushEvent((int)ZenraRen.EventCodeEnum.PopTransition);

        star_time_ = Time.pEnemy.pTime;
        state_ = State.Idle;

        collider_.enabled = false;
        spawn_started = false;
    }

    void OnDamage(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
    {
        PriterixUtility.Blink(VFXStaticDataContainer.sSingleton.pExplosiveBlinkerPrefab, material_medium_);
    }

    void OnDie(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
    {
        animator_.Play("Die");
        state_ = State.Spawned;

        on_die_damage_effect_ = damageEffect;
    }

    void AnimationDie()
    {
        // The killing effect travels as the Die event's parameter to ScorpionEggDieState, which
        // calls Destruction with it. EggOnDie listeners hear of it after the push.
        hfsm_component_.PushEvent((int)ZenraRen.EventCodeEnum.HealthZero, null, on_die_damage_effect_);

        if(EggOnDie != null)
        EggOnDie(this);
    }

    /// <summary>
    /// Loot is dropped in the direction of the hit and credited to the main component of the
    /// effect's owner. The egg is then removed through Done.
    /// </summary>
    public void Destruction(DamageEffect damageEffect)
    {
        Vector2 direction = damageEffect.GetDirection();

        if (loot_dropper_component_ != null)
        {
            loot_dropper_component_.Drop(damageEffect.GetOwner().GetMainComponent(), direction);
        }

        Done();
    }

    public void SpawnScorpion()
    {
        state_ = State.Spawned;
        Spawn();
    }

    void Spawn()
    {
        // Called from Update when the timer runs out, or from outside through SpawnScorpion. The
        // baby itself appears only in AnimationSpawn.
        spawn_started = true;
        animator_.Play("Spawn");
    }

    void AnimationSpawn()
    {
        // The baby is placed at the egg's position and flagged with pIsSpawned.
        GameObject baby_scorpion = baby_scorpion_.AcquireInstance(false);
        baby_scorpion.transform.position = transform_.position;

        spawned_scorpion_ = baby_scorpion.GetComponent<Priterix.Enemy.EnemyBase>();
        spawned_scorpion_.pIsSpawned = true;

        // The baby's death is hooked only if OnScorpionDie already has a subscriber at hatch time,
        // so later subscribers are not told about this baby.
        if (OnScorpionDie != null)
        {
            spawned_scorpion_.OnEnteredDieState -= ScorpionEgg_OnEnteredDieState;
            spawned_scorpion_.OnEnteredDieState += ScorpionEgg_OnEnteredDieState;
        }

        if (EggOnSpawned != null)
        {
            EggOnSpawned(this);
        }
    }

    /// <summary>
    /// This handler fires once: it unsubscribes itself after forwarding, so a later death of the
    /// same instance does not report to this egg.
    /// </summary>
    void ScorpionEgg_OnEnteredDieState(Priterix.Enemy.EnemyBase enemy)
    {
        if (OnScorpionDie != null)
            OnScorpionDie(this);
        enemy.OnEnteredDieState -= ScorpionEgg_OnEnteredDieState;
    }

    void AnimationSpawnEnd()
    {
        Done();
    }

    /// <summary>
    /// With a corpse sprite the object is swapped for a corpse on the UNDER_EnemyCorpse order.
    /// Without one it goes straight back to the pool.
    /// </summary>
    void Done()
    {
        if (corpse_sprite_ != null)
        {
            PriterixUtility.SwapWithCorpse(gameObject, false, corpse_sprite_, "default", RenderOrderEnum.UNDER_EnemyCorpse,
                transform_.position, transform_.rotation, MaterialStaticDataContainer.sSingleton.pDestructibleCorpseMaterial);
        }

        else
        {
            ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
        }
    }

    private void Update()
    {
        // The Charged check runs before the Idle check, so no single frame does both. An egg that
        // becomes Charged this frame hatches on a later frame at the earliest. Once the state is
        // Spawned, neither branch runs.
        if (state_ == State.Charged && ((Time.pEnemy.pTime - star_time_) >= spawn_time_))
        {
            Spawn();
            state_ = State.Spawned;
        }

        if (state_ == State.Idle && ((Time.pEnemy.pTime - star_time_) >= spawn_time_ / 2f))
        {
            animator_.Play("Charge");
            state_ = State.Charged;
        }
    }

    public void ThrowStarting(ThrowEffect throw_effect)
    {
        animator_.Play("Throw");
    }

    public void ThrowStarted(ThrowEffect throw_effect)
    {
    }

    /// <summary>
    /// The collider is enabled only when the throw lands, so the egg cannot be hit in flight. The
    /// Idle animation is skipped if hatching has already started.
    /// </summary>
    public void ThrowEnded(ThrowEffect throw_effect)
    {
        if(spawn_started == false)
        animator_.Play("Idle");

        collider_.enabled = true;
    }

    public void ThrowUpdate(ThrowEffect throw_effect)
    {
    }

    public void ThrowNotification(ThrowEffect throw_effect, int notification)
    {
    }
}
