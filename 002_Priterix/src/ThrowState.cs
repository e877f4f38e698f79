/*
 * Base state for enemies that throw projectiles on an animation cue. It does nothing on enter,
 * update or exit, and acts only when the ANIMATION_THROW notification arrives. Subclasses supply
 * the throw settings, effect package, adapter, origin, direction and distance range through the
 * abstract properties, which are read at the moment of each throw.
 */
using Valrarel;
using ZenraRen;
using UnityEngine;
using Priterix.Effect;

public abstract class ThrowState : State
{
    #region Property

    protected abstract Priterix.Throw pThrow { get; }
    protected abstract Priterix.Effect.EffectAssetPackage pEffectPackage { get; }
    protected abstract Vector2 pPosition { get; }
    protected abstract Vector2 pThrowDirection { get; }
    protected abstract RangeValue pDistanceRange { get; }

    protected abstract EffectAdapterDelegate pEffectAdapter { get; }

    #endregion Property

    #region Methods

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {

    }

    protected override void Update()
    {

    }

    protected override void LateUpdate()
    {

    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // The first notification parameter must be a boxed int: anything else throws on the cast,
        // and an empty array throws on the index.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification == Priterix_NotificationsEnum.ANIMATION_THROW)
        {
            Throw();
        }
    }

    private void InitializeThrowable(Priterix.Throwable throwable)
    {
        throwable.Initialize(pThrow.pThrowableUserData, pEffectPackage, pEffectAdapter);
    }

    private void Throw()
    {
        // One slot per projectile. A pCount of 0 passes an empty array on, and a negative count
        // throws when the array is created.
        Priterix.Throwable[] throw_throwables = new Priterix.Throwable[pThrow.pCount];

        for (int i = 0; i < throw_throwables.Length; i++)
        {
            // Every throwable is acquired and initialized before any is thrown, so the whole batch
            // is ready when RangeUtility.Throw gets the ranges.
            throw_throwables[i] = pThrow.pThrowable.AcquireInstance(false).GetComponent<Priterix.Throwable>();

            InitializeThrowable(throw_throwables[i]);
        }

        Priterix.RangeUtility.Throw(throw_throwables, pPosition, pThrowDirection, pThrow.pAngleRange, pDistanceRange);
    }

    #endregion Methods
}
