/*
 * An energy-costing ability that throws a ring of knives from the Kevin player's secondary ranged
 * weapon. Stats are read once in InitializeState. The knives are fired from CheckNotification when
 * the animation reports ANIMATION_SHOOT: it spends energy, shakes the camera, then repeatedly
 * rotates a direction vector and shoots one knife per step. Rune changes swap the weapon's
 * shootable prefab, stat modifiers, effect package and shoot distance, and the matching removal
 * branch undoes each. Physical damage to the player is turned off in Enter and back on in Exit.
 */
using UnityEngine;
using ZenraRen;
using Priterix;
using Priterix.Player;
using Priterix.Weapon;
using Priterix.Rune;
using Priterix.Effect;
using Valrarel.Data;
using Priterix.Stat;
using Priterix.CameraManager;

public class KevinFanOfKnivesState : State, IEnergyAbility {

	private IStat pFanOfKnivesEnergyUseStat;
	private StatComponentEntry pFanOfKnivesDamageStat;
	private IStat pFanOfKnivesPushStat;
    private StatModifier runeDamageModifier;

	private PlayerBase pPlayer {
		get; set;
	}

	public float GetEnergyUseAmount() {


		return pFanOfKnivesEnergyUseStat.GetValue();
	}
	public void UseEnergy() {

		pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
	}

    /// <summary>
    /// Looked up on every access through the Kevin cast rather than cached.
    /// </summary>
    RangeWeaponComponent pRangeWeapon
    {
        get
        {
            return (pPlayer as Kevin).pSecondaryAttackRangeWeapon;
        }
    }

    #region State

    public override void InitializeState()
	{
		base.InitializeState();

		pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();

		pFanOfKnivesEnergyUseStat = pPlayer.pStatsComponent.FindStat(StatEnum.KevinFanOfKnivesEnergyUse);
		pFanOfKnivesDamageStat = pPlayer.pStatsComponent.FindStat(StatEnum.KevinFanOfKnivesDamage);
		pFanOfKnivesPushStat = pPlayer.pStatsComponent.FindStat(StatEnum.KevinFanOfKnivesPushSpeed);

        pPlayer.OnRuneChanged += OnRuneChange;
        runeDamageModifier = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONMoreDmgLessRange).GetModifier(StatEnum.KevinFanOfKnivesDamage);
	}

    public override void UnloadState()
    {
        base.UnloadState();

        // Puts the default projectile back on the weapon when the state is unloaded.
        pRangeWeapon.ResetShootable();

        pPlayer.OnRuneChanged -= OnRuneChange;
    }

    /// <summary>
    /// Each rune type pairs an apply branch on new_rune with a remove branch on prev_rune. When a
    /// slot's rune is replaced, both branches run in one call, the apply branch first.
    /// </summary>
    void OnRuneChange(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
    {
        if (new_rune != null)
        {
            if (new_rune.pRuneEnum == RuneTypeEnum.KevinFONMoreDmgLessRange)
            {
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONMoreDmgLessRange).modifiers);
                pRangeWeapon.SetCustomShootable(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONMoreDmgLessRange).prefab_handle);
                // The range rune multiplies shoot distance by RangeFator here, and removal
                // multiplies by its reciprocal. For example, a factor of 0.5 halves the range, and
                // removal multiplies by 2 to restore it.
                pRangeWeapon.MultiplyShootableDistance(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONMoreDmgLessRange).GetParameter("RangeFator"));
            }

            if (new_rune.pRuneEnum == RuneTypeEnum.KevinFONPeneteration)
            {
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPeneteration).modifiers);
                pRangeWeapon.SetCustomShootable(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPeneteration).prefab_handle);
            }

            if (new_rune.pRuneEnum == RuneTypeEnum.KevinFONPushback)
            {
                // Pushback is the only rune here that also attaches an effect package to the
                // weapon; its removal branch clears it with ResetRuneEffectPackage.
                pPlayer.ApplyRuneEffectPackage(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPushback).effectPackage, pRangeWeapon);
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPushback).modifiers);
                pRangeWeapon.SetCustomShootable(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPushback).prefab_handle);


            }

            if (new_rune.pRuneEnum == RuneTypeEnum.KevinFONThrowExplosiveDaggers)
            {
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONThrowExplosiveDaggers).modifiers);
                pRangeWeapon.SetCustomShootable(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONThrowExplosiveDaggers).prefab_handle);
            }
        }

        if(prev_rune != null)
        {
            if (prev_rune.pRuneEnum == RuneTypeEnum.KevinFONMoreDmgLessRange)
            {
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONMoreDmgLessRange).modifiers);
                pRangeWeapon.ResetShootable();
                pRangeWeapon.MultiplyShootableDistance(1F / pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONMoreDmgLessRange).GetParameter("RangeFator"));
            }

            if (prev_rune.pRuneEnum == RuneTypeEnum.KevinFONPeneteration)
            {
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPeneteration).modifiers);
                pRangeWeapon.ResetShootable();
            }

            if (prev_rune.pRuneEnum == RuneTypeEnum.KevinFONPushback)
            {
                pPlayer.ResetRuneEffectPackage(pRangeWeapon);
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONPushback).modifiers);
                pRangeWeapon.ResetShootable();
            }

            if (prev_rune.pRuneEnum == RuneTypeEnum.KevinFONThrowExplosiveDaggers)
            {
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinFONThrowExplosiveDaggers).modifiers);
                pRangeWeapon.ResetShootable();
            }
        }
    }

	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		// Exit sets the next primary attack number back to 1 and re-enables the physical damage
		// that Enter turned off.
		pPlayer.pNextAttackNumber = 1;
		pPlayer.pHealth.SetPhysicalDamageEnabled (true);
		PushEvent (120, this);
	}

	protected override void BeforeFirstUpdate (int event_code, object sender, params object[] event_parameters)
	{ 
		pPlayer.pAnimation.Play("FanOfKnives", Priterix.FaceDirectionMode.None);
		pPlayer.pLatestSecondaryAttackStartTime = Time.pPlayer.pTime;
	}

	protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Kevin_FanOfKnives);
		// The player takes no physical damage while the ability runs; Exit turns it back on.
		pPlayer.pHealth.SetPhysicalDamageEnabled (false);
	}

	protected override void Update()
	{

	}

	protected override void LateUpdate()
	{

	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		// The first notification parameter carries the notification type as an int.
		Priterix_NotificationsEnum notification_type = (Priterix_NotificationsEnum)(int)notification_parameters[0];

		if (notification_type == Priterix_NotificationsEnum.ANIMATION_SHOOT) {
			// The default fan fires 12 knives 30 degrees apart. The start vector (1,0) is rotated
			// once before the first shot, so the twelve directions cover the full 360 degrees.
			int amount = 12;
			UseEnergy ();
			CameraShakeComponent.sSingleton.AttackShake(CameraShakeTypeEnum.Perlin);

			float amount_angle = 30F;
			Vector2 vector = new Vector2(1F, 0F);

			// The focused cone rune narrows the fan to 10 knives 9 degrees apart, starting from
			// the aim direction turned by -45 degrees. The first knife flies at -36 degrees and
			// the last at +45 degrees from the aim, an 81 degree arc.
			if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.KevinFONFocusedCone)) {
				amount_angle = 9F;
				amount = 10;
				vector = ( Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, -45F), Vector3.one) * pPlayer.pPlayerInputsController.pInputWeaponAimDirection);

			}

			Matrix4x4 rotation_matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, amount_angle), Vector3.one);

			bool shouldPenetrate = false;

            // ******ATTACK STAT: KNIFE FAN OF KNIVES DAMAGE***********
			if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.KevinFONPeneteration)) {
				shouldPenetrate = true;
			}

			for (int i = 0; i < amount; i++) {
				// The rotation is applied before each shot, so the starting vector itself is never
				// fired.
				vector = (rotation_matrix * vector);
				
				// A new adapter is built for each knife from that knife's direction, the damage
				// stat and the current push speed stat value.
				EffectAdapterDelegate effectAdapter = pPlayer.GetEffectAdapter(vector, pFanOfKnivesDamageStat, pFanOfKnivesPushStat.GetValue());

				pRangeWeapon.SetDirection(vector, false);
				
				pRangeWeapon.Shoot(effectAdapter, vector, 1, shouldPenetrate);
			}

            // reset the timer
			pPlayer.pPlayerInputsController.GetAbilityDataPackage(2).ResetStartTime();
		}
	}

	#endregion

}
