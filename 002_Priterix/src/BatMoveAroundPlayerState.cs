/*
 * Moves the bat sideways around its selected target for a random time, then pushes ECode46; in
 * BatHFSM this leads to a Stand state. On the first update it starts the move animation, reads
 * speed and duration from the Bat component, and picks a turn direction once. The bat therefore
 * circles one way for the whole visit.
 */
using UnityEngine;

using Valrarel;
using Priterix;

using Priterix.Enemy;
using Priterix.Effect;
using Priterix.Stat;
using Priterix.Weapon;

public class BatMoveAroundPlayerState : ZenraRen.State
{
    /// <summary>
    /// Ninety degrees, the same quarter turn that Update applies in radians as Mathf.PI * 0.5f.
    /// </summary>
    private const float kErrorAngle = 90.0f;

    private float duration_;

    private float move_speed_;

    /// <summary>
    /// Either -1 or 1. Random.Range(0, 2) with ints returns 0 or 1, since its upper bound is
    /// exclusive.
    /// </summary>
    private int left_or_right_;


    public BatMoveAroundPlayerState()
    {
    }

    #region Properties

    protected Bat pEnemy { get; private set; }

    private float pEnteringTime { get; set; }

    #endregion

    #region Public functions

    #endregion

    #region Private functions

    #endregion

    #region Event functions

    public override void InitializeState()
    {
        base.InitializeState();
        pEnemy = this.pGameObjectTransform.GetComponent<Bat>();
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        // Entry time on the pEnemy clock; Update measures duration_ from it.
        pEnteringTime = Time.pEnemy.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pEnemy.pAnimator.Play(EnemyAnimationStates.sMove, 0, 0.0f);

        move_speed_ = pEnemy.pMoveAroundSpeed.GetValue();
        duration_ = pEnemy.pMoveAroundDuration.GetRandomFloat();

        if (Random.Range(0, 2) == 0)
        {
            left_or_right_ = -1;
        }
        else
        {
            left_or_right_ = 1;
        }
    }

    protected override void Update()
    {
        Vector2 playerVector = pEnemy.pEnemySenseComponent.GetSelectedTargetVector();
        float angle = Mathf.Atan2(playerVector.y, playerVector.x);
        float errorAngle = Mathf.PI * 0.5f;
        
        // Turning the direction to the target by a quarter turn gives a tangent, so the bat moves
        // around the target rather than toward it. Example: with the target straight right, the
        // angle is 0. With left_or_right_ 1 the angle becomes PI/2 and the move direction (0, 1);
        // with -1 it becomes (0, -1).
        angle = angle + left_or_right_ * errorAngle;
        playerVector.Set(Mathf.Cos(angle), Mathf.Sin(angle));
        playerVector.Normalize();

        pEnemy.pFaceDirectionComponent.SetDirection(playerVector);
        pEnemy.pMovementComponent.AddSpeed(move_speed_ * playerVector);

        if (Time.pEnemy.pTime - pEnteringTime >= duration_)
        {
            PushEvent((int)Valrarel.EventCode.ECode46);
        }
    }

    protected override void LateUpdate()
    {
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }

    #endregion
}
