/// <summary>
/// Runs a charger's melee attack for a random time: the weapon comes from the Charger at
/// initialization and is enabled on Enter, and the duration is drawn from pAttackDuration before
/// the first Update.
/// </summary>
public class ChargerAttackState : EnemyAttackMeleeState
{
    private float m_duration;

    #region work.

    public override void InitializeState()
    {
        base.InitializeState();
        this.pMeleeWeapon = (this.pEnemy as Priterix.Enemy.Charger).pAttackMeleeWeapon;
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        base.Enter(event_code, sender, event_parameters);

        this.MeleeWeaponEnable();
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        base.BeforeFirstUpdate(event_code, sender, event_parameters);

        this.m_duration = (this.pEnemy as Priterix.Enemy.Charger).pAttackDuration.GetRandomFloat();
    }


    protected override void Update()
    {
        base.Update();

        // For example, if the state is entered at 3.0 and draws 1.5, Enemy_Charger_Attack_End is
        // pushed on every Update from time 4.5.
        if (Time.pEnemy.pTime - this.pEnteringTime >= this.m_duration)
            this.PushEvent(Priterix_Event.Enemy_Charger_Attack_End);
    }

    #endregion
}
