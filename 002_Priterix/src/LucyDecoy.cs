/*
 * A pooled decoy that enemy seeking can target in place of Lucy. On acquisition it registers with
 * the seek manager, hooks its death event and records its start time, and SetPlayer hides the
 * player from seeking and reads the lifetime stat. It returns itself to the pool when killed or
 * when its lifetime runs out, and on release it unregisters and makes the player seekable again.
 */
using UnityEngine;

using Priterix.Stat;
using Priterix.Player;
using Priterix.Effect;
using Priterix.Common;
using Priterix;
using Priterix.AI;

using Valrarel;
using ZenraRen;
using Valrarel.Pool;

public class LucyDecoy : MonoBehaviour, ISeekable
{
	[SerializeField] private HealthComponent health_;
    [SerializeField] private StatComponent stats_;
    [SerializeField] private EffectReceiver effectReciever_;
    [SerializeField] private ExplodeComponent explosionWeapon_;

    private Lucy player_;

    private float duration_;
    private float startTime_;

    [SerializeField] private float agro_modifier_ = 100;

    public void OnAcquired(object sender, object parameters)
    {
        SeekManagerComponent.sSingleton.AddSeekable(this);

        // Removing the handler before adding it keeps exactly one subscription across repeated
        // acquisitions from the pool.
        health_.OnDie -= OnDieHandler;
        health_.OnDie += OnDieHandler;
        effectReciever_.Initialize();
        health_.Initialize_OnCreated(this, stats_, effectReciever_, null);

        startTime_ = Time.pPlayer.pTime;
    }

    public void SetPlayer(Lucy player)
    {
        player_ = player;
        player_.SetIsPlayerSeekable(false);

        // Update depends on this value: a fresh instance has duration_ 0 until SetPlayer runs,
        // which would release it on its first frame.
        duration_ = player_.getLucySpecificStat(LucyStatsEnum.TrapDuration).GetValue();
    }

    private void OnDieHandler(MonoBehaviour damagedOwnerComponent, DamageEffect damageEffect, float applyedDamagePoint)
    {
        DestroyDecoy();
    }

    private void Update()
    {
        // For example, with start 10 and duration 5, the decoy is released on the first frame
        // where the time passes 15.
        if (startTime_ + duration_ < Time.pPlayer.pTime)
        {
            DestroyDecoy();
        }
    }

    private void DestroyDecoy()
    {
        ObjectPool.sSingleton.ReleaseInstance(gameObject, false);
    }

    public void OnRelease(object sender, object parameter)
    {
        SeekManagerComponent.sSingleton.RemoveSeekable(this);
        // This relies on SetPlayer having set player_ during this pooled lifetime.
        player_.SetIsPlayerSeekable(true);
    }

    #region ISeekable
    public SeekableType GetSeekableType()
    {
        return SeekableType.NPC;
    }

    public bool GetIsSeekableNow()
    {
        return true;
    }

    public Transform GetMoveTransform()
    {
        return this.transform;
    }

    public Transform GetHitTransform()
    {
        return this.transform;
    }

    public void NotifyBeingTargeted(bool state)
    {
        
    }

    public float GetAgroModifier()
    {
        return agro_modifier_;
    }
    #endregion
}
