/*
 * Drives the player's sword fall ability, dropping swords through Father.SwordFall at points
 * chosen as the animation sends notifications. Entering resets the per-use bookkeeping and stores
 * the normalized aim direction. Energy is spent on the first ANIMATION_SHOOT of a use, not on
 * entry. Each shoot then drops one sword: on a random nearby enemy by default, one step further
 * along the aim line with the line rune, or, with the circle rune, three swords around the player
 * on the first shoot only. Rune changes add or remove the stat modifiers of three sword fall runes
 * while the state is loaded.
 */
using UnityEngine;
using Priterix;
using Priterix.Stat;
using Priterix.Player;
using Priterix.Rune;
using Valrarel.Utilities;
using Priterix.Utilities;
using Priterix.LevelGeneration;
using System.Collections.Generic;
using Valrarel.Data;
using Priterix.Effect;

public class JohnSwordFallState : ZenraRen.State, IEnergyAbility
{
    #region private contents
    /// <summary>
    /// player to control
    /// </summary>
    protected PlayerBase pPlayer;
    /// <summary>
    /// Mark that the energy has been used in this use of the ability
    /// </summary>
    private bool used_mana;

    // stats
    private IStat johnSwordWaveEnergyUse;
    private IStat johnSwordWaveRange;
    private IStat johnSwordWaveRadius;

    //extra effects
    private float stun_duration;

    int startDeg = 150;
    int swordNumber;
    Vector3 swordDirection;
    /// <summary>
    /// Enemy positions already targeted during the current use; cleared on Enter and used to keep
    /// later swords away from them.
    /// </summary>
    List<Vector3> targeted_positions;
    List<Collider2D> colliders;

    #endregion

    #region IEnergyAbility
    public float GetEnergyUseAmount()
    {
        return johnSwordWaveEnergyUse.GetValue();
    }

    public void UseEnergy()
    {
        pPlayer.pPlayerEnergyComponent.UseOnce(GetEnergyUseAmount());
    }
    
    #endregion

    #region State overrides
    public override void InitializeState()
    {
        base.InitializeState();
        pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();

        johnSwordWaveEnergyUse = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveEnergyUse);
        johnSwordWaveRange = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveRange);
        johnSwordWaveRadius = pPlayer.pStatsComponent.FindStat(StatEnum.JohnSwordWaveRadius);

        targeted_positions = new List<Vector3>();
        colliders = new List<Collider2D>();

        // handle stat shit
        pPlayer.OnRuneChanged += OnRuneChange;

        //Setup data
        stun_duration = pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallStun).GetParameter("stun_duration");
    }
    /// <summary>
    /// Unsubscribes the handler added in InitializeState, so rune changes stop reaching this state
    /// once it is unloaded.
    /// </summary>
    public override void UnloadState()
    {
        base.UnloadState();

        // stat stuff
        pPlayer.OnRuneChanged -= OnRuneChange;
    }
    /// <summary>
    /// Applies the modifiers of a newly slotted sword fall rune and removes those of the rune it
    /// replaced. Other rune types are ignored, and a null rune on either side means nothing is
    /// added or removed on that side.
    /// </summary>
    private void OnRuneChange(RuneSlotEnum slot, RuneComponentBase prev_rune, RuneComponentBase new_rune)
    {
        // handle player radius adjustments

        if (new_rune != null)
        {
            if (new_rune.pRuneEnum == RuneTypeEnum.JohnSwordFallBiggerRange)
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallBiggerRange).modifiers);
            if (new_rune.pRuneEnum == RuneTypeEnum.JohnSwordFallStun)
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallStun).modifiers);
            if (new_rune.pRuneEnum == RuneTypeEnum.JohnSwordFallMoreSmallerSwords)
                pPlayer.ApplyRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallMoreSmallerSwords).modifiers);
        }

        if (prev_rune != null)
        {
            if (prev_rune.pRuneEnum == RuneTypeEnum.JohnSwordFallBiggerRange)
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallBiggerRange).modifiers);

            if (prev_rune.pRuneEnum == RuneTypeEnum.JohnSwordFallStun)
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallStun).modifiers);
            if (prev_rune.pRuneEnum == RuneTypeEnum.JohnSwordFallMoreSmallerSwords)
                pPlayer.RemoveRuneModifier(pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallMoreSmallerSwords).modifiers);

        }
    }
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
        targeted_positions.Clear();
        used_mana = false;
        startDeg = 150;
        swordNumber = 0;
        // The cast to Vector2 drops the z component before the value is stored as a Vector3, which
        // keeps the line and circle offsets flat in the 2D plane.
        swordDirection = (Vector2)pPlayer.pPlayerInputsController.pWeaponAimDirection.normalized;
    }
    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
        // play animation
        pPlayer.pAnimation.Play("SwordWave", FaceDirectionMode.TwoDirection);
        pPlayer.pLatestSecondaryAttackStartTime = Time.pPlayer.pTime;


        pPlayer.SetSprintEnabled(false);
    }

    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
        // There is no base.CheckNotification call here. The first parameter must be a boxed int
        // that holds the notification code.
        Priterix_NotificationsEnum notification = (Priterix_NotificationsEnum)(int)notification_parameters[0];

        switch (notification)
        {
            case Priterix_NotificationsEnum.ANIMATION_SHOOT: // visual/sound being played here
                // Consume mana, if haven't already
                if (!used_mana)
                {
                    // Energy is taken only on the first shoot of each use; used_mana is reset in
                    // Enter.
                    UseEnergy();
                    used_mana = true;

                    if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnSwordFallCircleAroundYou))
                    {
                        AttackInCircle();
                    }
                }

                // With the circle rune every shoot returns here, so after the single circle on the
                // first shoot, later shoots drop no more swords.
                if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnSwordFallCircleAroundYou))
                    return;

                if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnSwordFallSwordsInLine))
                    AttackInLine();
                else
                    AttackAnEnemy();


                break;
        }

        // The extra enemy-targeted sword from the more-smaller-swords rune comes from its own
        // ANIMATION_RUNE_SHOOT notification.
        if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnSwordFallMoreSmallerSwords) && notification == Priterix_NotificationsEnum.ANIMATION_RUNE_SHOOT)
            AttackAnEnemy();

        switch (notification)
        {
            case Priterix_NotificationsEnum.ANIMATION_NOTIFY_END:
                pPlayer.pAnimation.Play("SwordFallEnd");
                break;
        }
    }


    private void AttackAnEnemy()
    {
        colliders.Clear();
        colliders.AddRange(Physics2D.OverlapCircleAll(pPlayer.transform.position, johnSwordWaveRadius.GetValue(), Layers.CombatLayerToInt(CombatLayer.Enemy)));

        //Remove closeby occupied positions.
        for (int i = colliders.Count - 1; i >= 0; i--)
        {
            // Walking the colliders backwards lets RemoveAt drop an enemy within 2.5 units of any
            // earlier target without skipping the next index. For example, a target at (0,0)
            // removes an enemy at (1,2), whose distance is about 2.24.
            for(int j=0;j<targeted_positions.Count;j++)
            {
                if ((colliders[i].transform.position - targeted_positions[j]).magnitude < 2.5f)
                {
                    colliders.RemoveAt(i);
                    break;
                }
            }
        }

        
        Vector3 targetPosition;

        //Try to get a enemy position
        if (colliders.Count>0)
        {
            targetPosition = RandomUtility.GetRandomItem(colliders).transform.position;

            // Only enemy targets are recorded; the tile fallback below adds nothing to
            // targeted_positions.
            targeted_positions.Add(targetPosition);
        }
        //If no enemy, try to get a random tile
        else if (Matrix.sSinglton!=null)
        {
            // With no eligible enemy, a random Ground tile near the player is picked from
            // Architect.GetTilesAroundPosition, called with 3 and 3. If the Matrix singleton is
            // missing, no sword falls at all.
            var tiles = Architect.GetTilesAroundPosition(pPlayer.transform.position, 3, 3, tile => { return tile.pTilePhysicEnum == TilePhysicEnum.Ground; });
            targetPosition = RandomUtility.GetRandomItem(tiles).transform.position;
        }
        else
        {
            return;
        }

        // Sword fall
        if (pPlayer.pRuneManager.HasRune(RuneTypeEnum.JohnSwordFallStun))
        {
            (pPlayer as Father).SwordFall(targetPosition,
                                          pPlayer.pRuneDataContainer.GetRuneData(RuneTypeEnum.JohnSwordFallStun).effectPackage,
                                          stun_duration);
        }
        else
            (pPlayer as Father).SwordFall(targetPosition);
    }

    private void AttackInLine()
    {
        float gap = 2.5f;
      
        //Get sword distance away from player
        swordNumber++;
        // Each call moves one gap further along the aim, so the first, second and third swords
        // land 2.5, 5 and 7.5 units from the player's current position.
        Vector2 attack_position = pPlayer.transform.position + swordDirection * gap * swordNumber;

        //Sword fall at the position in line
        (pPlayer as Father).SwordFall(attack_position);
    }

    private void AttackInCircle()
    {
        float gap = 2.5f;
        // This is a 120 degree rotation about z. Applied three times, it drops swords at three
        // evenly spaced points 2.5 units out and turns swordDirection through 360 degrees, back to
        // its start.
        Matrix4x4 matrix = Matrix4x4.TRS(
           Vector3.zero,
           Quaternion.Euler(0, 0, 120),
           Vector3.one);
        for (int i = 0; i < 3; i++)
        {
            swordDirection = matrix * swordDirection;
            (pPlayer as Father).SwordFall(pPlayer.transform.position + swordDirection * gap);
        }
    }

    /// <summary>
    /// Removes the JohnHeavensGrace status symbol on exit, but only when it is present.
    /// </summary>
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        //Remove heaven grace
        if((pPlayer as Father).pStatusEffectManager.CheckSymbol(StatusEffectSymbolEnum.JohnHeavensGrace))
        {
            (pPlayer as Father).pStatusEffectManager.RemoveSymbol(StatusEffectSymbolEnum.JohnHeavensGrace);
        }    
    }

    /// <summary>
    /// Update is empty: all of this state's work happens in the notification handlers.
    /// </summary>
    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }

    #endregion

}
