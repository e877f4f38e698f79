/*
 * Runs Lucy's decoy ability as a state. Entering it reports the ability use and starts the
 * cooldown clock, and the first update plays the decoy animation. The animation's start
 * notification then spawns the decoy and spends energy, using the stat references cached at
 * initialization.
 */
using Priterix;
using Priterix.Player;

public class LucyAbilityState : ZenraRen.State, ICooldownAbility, IEnergyAbility
{
    private Lucy pPlayer;

    [ZenraRen.ExposeField]
    public Valrarel.Data.StatNodeReference coolDown;

    private float lastTrapTime;
    private Valrarel.Data.StatNodeReference LucyDecoyManaUse;


    public override void InitializeState()
    {
        base.InitializeState();
        pPlayer = pGameObjectTransform.GetComponent<Lucy>();

        // Backdating by 100 makes the ability ready at once for any cooldown under 100. For
        // example, at time 10 with cooldown 5, the check is 10 > -90 + 5.
        lastTrapTime = Time.pPlayer.pTime - 100;
        LucyDecoyManaUse = pPlayer.getLucySpecificStat(LucyStatsEnum.DecoyManaUse);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.AbilityUsed(PlayerAbilityEnum.Lucy_Ability);
        // The cooldown counts from entering the state, not from the moment the decoy spawns.
        lastTrapTime = Time.pPlayer.pTime;
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.pAnimation.Play(PlayerAnimationStates.Lucy.Decoy, FaceDirectionMode.None);
        pPlayer.pPlayerInputsController.GetAbilityDataPackage((int)PlayerAbilityEnum.Lucy_Ability.GetAbilityEnum()).ResetStartTime();
    }

    protected override void Update()
    {

    }

    protected override void LateUpdate()
    {

    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // Parameter 0 must hold a boxed integer value, since unboxing any other type throws.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        switch (notification)
        {
            case Priterix_NotificationsEnum.ANIMATION_Ablity_Start:
                pPlayer.SpawnDecoy();
                // Energy is charged at the animation event together with the spawn, not when the
                // state is entered.
                UseEnergy();
                break;
        }
    }

    public bool CheckAbilityCooldownIsReady()
    {
        // The test is strictly greater, so at exactly lastTrapTime plus the cooldown the ability
        // is not yet ready.
        return Time.pPlayer.pTime > lastTrapTime + coolDown.GetValue();
    }

    public float GetEnergyUseAmount()
    {
        return LucyDecoyManaUse.GetValue();
    }

    public void UseEnergy()
    {
        pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
    }
}
