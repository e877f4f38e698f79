/*
 * Starts the vanish ability. Enter marks the Kevin player as vanished, plays the Vanish animation
 * and spawns a vanish effect. BeforeFirstUpdate sets off an explosion at the player when the
 * vanish AOE rune is held. Once KEVIN_VANISH_FADING_START arrives, Update eases the player's alpha
 * toward 0.3, and Exit pushes event 122 and sets alpha to exactly 0.3. The cooldown check compares
 * the time since the Kevin player's last vanish with the cooldown stat.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Priterix.CameraManager;
using Priterix;
using Valrarel.Data;
using Valrarel.Handle;
using Priterix.Common;
using Priterix.Rune;

public class KevinVanishStartState : State, ICooldownAbility {
    IStat VanishCooldownTime;
    protected PlayerBase pPlayer
    {
        get; private set;
    }

    bool startFading = false;

    /// <summary>
    /// Prefab for the AOE rune explosion. It is stored when that rune is slotted and used only when
    /// HasRune reports the rune.
    /// </summary>
    PrefabHandle AOERuneExplosionPrefabHandle;

    #region Constructors/Destructors

    public KevinVanishStartState ()
		: base ()
	{
        
    }

	#endregion

	#region State

	public override void InitializeState()
	{
		base.InitializeState();
		pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();

        VanishCooldownTime = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinVanishCooldownTime);

        pPlayer.OnRuneChanged += OnRuneChange;
    }

    public override void UnloadState()
    {
        base.UnloadState();
        pPlayer.OnRuneChanged -= OnRuneChange;
    }

    void OnRuneChange(Priterix.Rune.RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
    {
        if (new_rune != null && new_rune.pRuneEnum == RuneTypeEnum.KevinVanishAOE)
        {
            AOERuneExplosionPrefabHandle = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinVanishAOE).prefab_handle; 
        }
    }

    protected override void Enter (int event_code, object sender, params object[] event_parameters)
	{
        // Reset on every entry so fading waits for this run's notification.
        startFading = false;
        

        ((Kevin)pPlayer).SetKevinState(true);

        pPlayer.pAnimation.Play ("Vanish", Priterix.FaceDirectionMode.None);

		GameObject vanishEffect = ((Kevin)pPlayer).vanishEffectHandle.AcquireInstance();
		vanishEffect.GetComponent<KevinVanishEffectComponent>().Initialize(pPlayer);
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
	{
		if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.KevinVanishAOE))
        {
            GameObject explosion = AOERuneExplosionPrefabHandle.AcquireInstance();
            // The explosion is spawned one unit above the player's position.
            explosion.transform.position = pPlayer.transform.position + Vector3.up;
            explosion.GetComponent<ExplodeComponent>().Explode(pPlayer, null, true, true);

        }
    }

	protected override void Update()
	{
	    if (startFading)
        {
            // Moves alpha 5% of the remaining way to 0.3 on each Update call. For example, alpha
            // goes from 1.0 to 0.965, then to 0.93175.
            pPlayer.SetPlayerTransparency(Mathf.Lerp(pPlayer.pSpriteRenderer.color.a, 0.3f, 0.05F));
        }
	}

	protected override void LateUpdate()
	{

	}

	protected override void Exit (int event_code, object sender, params object[] event_parameters)
	{
		PushEvent (122, this);
        
        // Sets alpha to 0.3 directly, so the end value does not depend on how long fading ran.
        pPlayer.SetPlayerTransparency(0.3f);
	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		Priterix_NotificationsEnum notification_type = (Priterix_NotificationsEnum)(int)notification_parameters[0];

		if (notification_type == Priterix_NotificationsEnum.KEVIN_VANISH_FADING_START) {
			startFading = true;
		}


	}

    public bool CheckAbilityCooldownIsReady()
    {
        // The comparison is strict: the ability is ready only once the elapsed time exceeds the
        // cooldown, for example 5.1 s after a 5 s cooldown.
        return Time.pPlayer.pTime - ((Kevin)pPlayer).pLastVanishTime > VanishCooldownTime.GetValue();
    }
    #endregion
}
