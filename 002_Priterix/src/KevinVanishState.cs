/*
 * Runs the Kevin player's timed vanish. On entry it records the time, reports the ability use,
 * adds a movement speed bonus and plays the vanish effect. Each update pushes event 120 once the
 * vanish time has passed. On exit it removes the bonus and plays the end effect; for events 120 or
 * 132 it also clears the Kevin state and restores full opacity. InitializeState must run before
 * Enter, because it resolves the player and the stats that Enter, Update and Exit read.
 */
using UnityEngine;
using Valrarel;
using Valrarel.Data;
using ZenraRen;
using Valrarel.Utilities;
using Priterix.Character;
using Priterix.Level;
using Priterix.Stat;
using Priterix.Player;


public class KevinVanishState : ZenraRen.State
{
    protected Priterix.Player.PlayerBase pPlayer
    {
        get; private set;
    }

    float pEnteringTime
    {
        get; set;
    }

    /// <summary>
    /// Any inspector value here is replaced by the stat that InitializeState looks up.
    /// </summary>
    [SerializeField] Valrarel.Data.IStat VanishTime;
    Valrarel.Data.IStat VanishSpeedBonusStat;
    Valrarel.Data.StatModifier movementSpeedModifier;

    public override void InitializeState()
    {
        base.InitializeState();
        pPlayer = pGameObjectTransform.GetComponent<Priterix.Player.PlayerBase>();
        VanishTime = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinVanishTime);
        VanishSpeedBonusStat = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinVanishMovementSpeedBonus);
        // A single modifier instance lives as long as the state, so that Exit removes exactly the
        // object that Enter added to MoveSpeed.
        movementSpeedModifier = new StatModifier(StatModifierType.Additive, 0, -1);
    }

    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        pEnteringTime = Time.pPlayer.pTime;
        pPlayer.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Kevin_Vanish);

        // The bonus is read again on every entry, so a change to the bonus stat takes effect the
        // next time the state is entered.
        movementSpeedModifier.pValue = VanishSpeedBonusStat.GetValue();
        pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.MoveSpeed).pModification.AddModifier(movementSpeedModifier);

        ((Kevin)pPlayer).vanishEffectAnimator.Play("InVanishEffect");
    }

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
	}

	protected override void Update()
    {
        // Example: entered at time 10 with a VanishTime of 3, the check first holds at time 13 and
        // pushes event 120, which Son02HFSM maps from Vanish back to Normal.
        if (Time.pPlayer.pTime - pEnteringTime >= VanishTime.GetValue())
        {
            PushEvent(120, this);
        }
    }

    protected override void LateUpdate()
    {
    }

    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        pPlayer.pFMODEventHandler.FMODEvent_Player03_VanishExit();
        pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.MoveSpeed).pModification.RemoveModifier(movementSpeedModifier);

        ((Kevin)pPlayer).vanishEffectAnimator.Play("InVanishEffectEnd");

        // Main moves to Halt on event 132 in Son02HFSM. For any other exit code, the Kevin state
        // flag and the transparency are left unchanged.
        if (event_code == 120 || event_code == 132)
        {
            ((Kevin)pPlayer).SetKevinState(false);
            pPlayer.SetPlayerTransparency(1f);
        }
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
}
