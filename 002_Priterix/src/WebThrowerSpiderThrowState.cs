/*
 * Web throw attack: when the state starts, the spider faces its target, stores an aim vector from
 * its throw origin toward the target and plays the throw clip. The ANIMATION_THROW notification
 * then takes a throwable from the WebSpider's throw setup. It launches the throwable with the
 * throw effect prefab that WebThrowerSpiderHFSM injects.
 */
using UnityEngine;
using System;

using ZenraRen;
using Valrarel.Handle;
using Priterix;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.Utilities;
using Priterix.VFX.Throw;

public class WebThrowerSpiderThrowState : State {
    private EnemyBase pEnemy;

    /// <summary>
    /// The enemy must be a WebSpider; for any other type the as-cast yields null.
    /// </summary>
    protected Throw pThrow {
        get {
            return (pEnemy as WebSpider).pWebThrow;
        }
    }
    protected Vector2 pDirection {
        get {
            return aimVector.normalized;
        }
    }
    protected Vector2 pPosition {
        get {
            // Throw origin: an offset picked for the current facing, converted from the enemy's
            // local space to world space.
            return pEnemy.pTransform.TransformPoint(pThrow.pOffset.GetOffset(pEnemy.pFaceDirectionComponent.GetDirection2()));
        }
    }

    private Vector2 aimVector;

    [ExposeFieldAttribute()]
    private PrefabHandle throw_effect_prefab_handle;

    public WebThrowerSpiderThrowState()
        : base() {
    }

    public override void InitializeState() {
        base.InitializeState();

        pEnemy = pGameObjectTransform.GetComponent<EnemyBase>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    }

    protected override void Update() {
    }

    protected override void LateUpdate() {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
        Vector2 target_vector = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
        pEnemy.pFaceDirectionComponent.SetDirection(target_vector);
        // Facing is set first because pPosition depends on it. The aim point is the enemy position
        // plus the target vector, and subtracting the origin gives the aim from the origin.
        aimVector = (Vector2)pEnemy.pTransform.position + pEnemy.pEnemySenseComponent.GetSelectedTargetVector() - pPosition;

        pEnemy.pAnimator.Play(EnemyAnimationStates.Spider.sThrowing, 0);
    }

    public override void CheckNotification(object sender, params System.Object[] notification_parameters) {
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)notification_parameters[0];
        if (notification == Priterix_NotificationsEnum.ANIMATION_THROW) {
            Throw();
        }
    }

    private void InitializeThrowable(Throwable throwable) {
        throwable.Initialize(pThrow.pThrowableUserData, null, null);
    }
    private void Throw() {
        Throwable throwable = pThrow.pThrowable.AcquireInstance(false).GetComponent<Throwable>();
        InitializeThrowable(throwable);

        // The origin is recomputed at the throw frame while aimVector stays fixed. The aim's
        // length divided by 7 is passed on, e.g. 14 gives 2.
        PriterixUtility.Throw(throw_effect_prefab_handle, throwable.transform, pPosition, pDirection, aimVector.magnitude/7, 1.0f);
    }
}
