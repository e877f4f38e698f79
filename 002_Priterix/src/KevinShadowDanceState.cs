/*
 * A state that makes the player invisible and sends shadow attacks at random nearby enemies, one
 * after another. Enter resets the counter, launches the first attack, hides the player sprite,
 * shadow and frenzy visual, and spawns a vanish effect. Each KEVIN_SHADOW_DONE notification then
 * either launches another attack or pushes event 117 to end the chain; event 117 is also pushed at
 * once when no enemy is in range. Rune changes set the extra-attack chance, apply or remove stat
 * modifiers, and rebuild the shared effect adapter. Exit restores the shadow and frenzy visuals.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;
using Valrarel.Handle;
using Priterix.Effect;
using Valrarel.Data;
using Priterix.Rune;
using Priterix;

public class KevinShadowDanceState : State {
	[ExposeField]
	private PrefabHandle shadowEffectHandle = null;

	protected PlayerBase pPlayer {
		get; private set;
	}

    private IStat shadowDanceDamageStat;
    private IStat shadowDanceTargetNumberStat;
    /// <summary>
    /// Counts attacks launched since Enter. It is incremented before each enemy search, so a search
    /// that finds nothing still counts.
    /// </summary>
    private int currentAttackCounter;

    /// <summary>
    /// Radius of the enemy search around the player.
    /// </summary>
    const float shadowDanceRange = 7;

    /// <summary>
    /// Effect adapter shared by every shadow attack. It is replaced when the stun rune arrives or
    /// when a slot is emptied.
    /// </summary>
    EffectAdapterDelegate adapter;

    [ExposeField]
    private EffectAssetPackage attack_effect_package;

    /// <summary>
    /// Chance for each finished shadow to keep attacking past the target number. It is 0 unless the
    /// chance rune is slotted.
    /// </summary>
    float rune_keep_attacking_chance = 0F;
    
	#region Constructors/Destructors

	public KevinShadowDanceState ():base ()
	{
	}

	#endregion

	#region State

	public override void InitializeState ()
	{
		base.InitializeState ();
		pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
		shadowDanceTargetNumberStat = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinShadowDanceTargetNumber);

        shadowDanceDamageStat = pPlayer.pStatsComponent.FindStat(Priterix.Stat.StatEnum.KevinShadowDanceDamage);

        // Default adapter with zero push and no stun; the stun rune swaps in an adapter that also
        // carries stun_time.
        adapter = pPlayer.GetEffectAdapter(Vector2.zero, shadowDanceDamageStat, 0);


        pPlayer.OnRuneChanged += OnRuneChange;


    }

    public override void UnloadState()
    {
        base.UnloadState();
        pPlayer.OnRuneChanged -= OnRuneChange;
    }

	#region rune stuff
	/// <summary>
	/// I cannot know when the runes come or go, so, make sure to always keep an eye on it! :D
	/// </summary>
	/// <param name="prev_rune"></param>
	/// <param name="new_rune"></param>
	void OnRuneChange(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune) {
        // A null new_rune means the slot was emptied, and the adapter returns to the default one
        // with no stun.
        if (new_rune != null)
        {
            if (new_rune.pRuneEnum == RuneTypeEnum.kevinSDChanceAttackMore)
            {
                rune_keep_attacking_chance = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.kevinSDChanceAttackMore).Chance;
            }

            if (new_rune.pRuneEnum == RuneTypeEnum.KevinSDPoison)
            {
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDPoison).modifiers);
            }

            if (new_rune.pRuneEnum == RuneTypeEnum.KevinSDStun)
            {
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDStun).modifiers);
                // The stun rune's stun_time parameter is wrapped in a ConstStat and passed,
                // together with the damage stat, into a new adapter.
                adapter = pPlayer.GetEffectAdapter(null, null, Vector2.zero, shadowDanceDamageStat,null, 0, new ConstStat(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDStun).GetParameter("stun_time")));
            }
        }
        else
        {
            adapter = pPlayer.GetEffectAdapter(Vector2.zero, shadowDanceDamageStat, 0);
        }

        if (prev_rune != null)
        {
            if (prev_rune.pRuneEnum == RuneTypeEnum.kevinSDChanceAttackMore)
            {
                rune_keep_attacking_chance = 0F;
            }

            if (prev_rune.pRuneEnum == RuneTypeEnum.KevinSDPoison)
            {
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDPoison).modifiers);
            }

            if (prev_rune.pRuneEnum == RuneTypeEnum.KevinSDStun)
            {
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDStun).modifiers);
            }
        }

	}
	#endregion


	protected override void Exit(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.GetComponentInChildren<Priterix.Player.KevinFrenzyComponent>().SetFrenzyVisual(true);
		PushEvent (120, this);

		// Exit spawns the same vanish effect as Enter and re-enables the shadow sprite and frenzy
		// visual that Enter turned off.
		GameObject vanishEffect = ((Kevin)pPlayer).vanishEffectHandle.AcquireInstance();
		vanishEffect.GetComponent<KevinVanishEffectComponent>().Initialize(pPlayer);

        pPlayer.shadowSpriteRenderer_.enabled = true;
	}

	protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        
    }
    
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
	{
		pPlayer.AbilityUsed(Priterix.Player.PlayerAbilityEnum.Kevin_ShadowDance);
        // The counter must be reset before the first attack, which raises it to 1.
        currentAttackCounter = 0;
        AttackAnEnemy();
        pPlayer.SetPlayerTransparency(0F);
		pPlayer.GetComponentInChildren<Priterix.Player.KevinFrenzyComponent>().SetFrenzyVisual(false);
		PushEvent (123, this);

		GameObject vanishEffect = ((Kevin)pPlayer).vanishEffectHandle.AcquireInstance();
		vanishEffect.GetComponent<KevinVanishEffectComponent>().Initialize(pPlayer);

        pPlayer.shadowSpriteRenderer_.enabled = false;
	}

    protected override void Update()
    {
    }

    protected override void LateUpdate()
	{

	}

	public override void CheckNotification(object sender, params object[] notification_parameters)
	{
		Priterix_NotificationsEnum notification_type = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        if (notification_type == Priterix_NotificationsEnum.KEVIN_SHADOW_DONE)
        {

            // Keeps attacking while fewer attacks than the target number have run. After that,
            // each finished shadow rolls against the rune chance, up to twice the target number.
            // For example, with a target of 3 and a chance of 0.5, attacks 4 to 6 each need a roll
            // below 0.5, and after 6 the chain ends.
            if (currentAttackCounter < shadowDanceTargetNumberStat.GetValue() || Random.Range(0F, 1F) < rune_keep_attacking_chance && currentAttackCounter < shadowDanceTargetNumberStat.GetValue() * 2F)
            {
                // attack an enemy!
                AttackAnEnemy();
            }
            else
            {
                PushEvent(117, this);
            }
        }
	}

    void AttackAnEnemy()
    {
        currentAttackCounter++;

        // Only the first five enemy colliders are kept. OverlapCircleNonAlloc returns how many it
        // wrote, so the random index stays within those.
        Collider2D[] colliders = new Collider2D[5];
        int amount = Physics2D.OverlapCircleNonAlloc(pPlayer.transform.position, shadowDanceRange, colliders, Priterix.Layers.CombatLayerToInt(Priterix.CombatLayer.Enemy));

        if (amount > 0)
        {
            // find a random enemy inside the attack range
            EffectReceiver receiver = colliders[Random.Range(0, amount)].GetComponent<EffectReceiver>();

            GameObject shadow;

            // Poison takes precedence over stun when both runes are slotted. Without either rune,
            // the exposed shadow prefab and attack effect package are used.
            if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.KevinSDPoison))
            {
                shadow = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDPoison).prefab_handle.AcquireInstance();
                shadow.GetComponent<KevinShadowAttackComponent>().Initialize(pPlayer, receiver, pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDPoison).effectPackage, adapter);
            }
            else if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.KevinSDStun))
            {
                shadow = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDStun).prefab_handle.AcquireInstance();
                shadow.GetComponent<KevinShadowAttackComponent>().Initialize(pPlayer, receiver, pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.KevinSDStun).effectPackage, adapter);
            }
            else
            {
                shadow = shadowEffectHandle.AcquireInstance();
                shadow.GetComponent<KevinShadowAttackComponent>().Initialize(pPlayer, receiver, attack_effect_package, adapter);

            }

        }
        else
        {
            // With no enemy in range the dance ends immediately, including on the first attack
            // made from Enter.
            PushEvent(117, this);
        }
    }

	#endregion
}
