/*
 * Keeps the player in a vanish state that does nothing on entry, per frame or on notifications.
 * Its only effect is on exit, where the Kevin player's state flag is cleared and full opacity is
 * restored.
 */
using UnityEngine;
using Priterix.Player;
using Valrarel.Utilities;
using Priterix.Sound;
using Priterix.Stat;
using Priterix.Effect;
using Priterix.VFX;
using Priterix.LevelGeneration;
using Priterix.Rune;

public class KevinAbilityInVanishState : ZenraRen.State
{
    #region SerializeField
    /// <summary>
    /// Duration of the vanish
    /// </summary>
    [SerializeField]
    private Valrarel.Data.IStat VanishTime;
    #endregion
    /// <summary>
    /// Player to control
    /// </summary>
    protected PlayerBase pPlayer { get; private set; }

    #region State overrides
    public override void InitializeState()
    {
        base.InitializeState();
        // Looks up the PlayerBase on the same object once; Exit relies on this reference.
        pPlayer = pGameObjectTransform.GetComponent<PlayerBase>();
    }
    protected override void Enter(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters)
    {
    }

    protected override void Update()
    {
    }

    protected override void LateUpdate()
    {
    }

    /// <summary>
    /// The player must be a Kevin: for any other PlayerBase the as-cast gives null and the call
    /// throws.
    /// </summary>
    protected override void Exit(int event_code, object sender, params object[] event_parameters)
    {
        (pPlayer as Kevin).SetKevinState(false);
        pPlayer.SetPlayerTransparency(1f);

        
    }
    #endregion

    #region Notification handling
    /// <summary>
    /// Handles notification
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="notification_parameters"></param>
    public override void CheckNotification(object sender, params object[] notification_parameters)
    {
    }
    #endregion
}
