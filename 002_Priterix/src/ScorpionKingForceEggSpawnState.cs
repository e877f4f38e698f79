/*
 * Plays the boss's egg-spawn animation on first update. When that animation raises
 * ANIMATION_SPAWN, it asks the ScorpionKing to spawn a baby scorpion. Other notifications are
 * ignored, so nothing spawns without that cue.
 */
using ZenraRen;
using Priterix.Boss;
using Priterix.Enemy;

public class ScorpionKingForceEggSpawnState : State
{
    ScorpionKing enemy_;

    public ScorpionKingForceEggSpawnState() : base() { }

    public override void InitializeState()
    {
        base.InitializeState();

        enemy_ = pGameObjectTransform.GetComponent<ScorpionKing>();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        enemy_.pAnimator.Play(Priterix.Enemy.EnemyAnimationStates.ScorpionKing.sEggSpawn);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification == Priterix_NotificationsEnum.ANIMATION_SPAWN)
        {
            enemy_.SpawnBabyScorpion();
        }
    }
}
