/*
 * AI state that holds the player at a target point while also acting as an input controller that
 * requests nothing. Enter picks the target from the event and records the current face aim. Update
 * then writes that target into the player's position every frame. The input getters report no
 * button presses and pass the sensed aim through unchanged. The sensed-axis getters return the
 * recorded aim but report it as not sensed.
 */
using ZenraRen;
using UnityEngine;
using Priterix.Player.Input;
using Priterix.Player.AI;

public class PlayerAI_StandState : State, IPlayerInputController{
    private Vector3 target_;
    private Vector2 last_aim_direction_;
    
    
    /// <summary>
    /// Enter and Update both read this field, so it must be assigned before the state is entered.
    /// </summary>
    [ExposeField]
    private Priterix.Player.PlayerBase player_;

    public PlayerAI_StandState() : base(){
    }
    
	public bool GetAbilityInputState()
    {
        return false;
    }

	public bool GetRollInputState()
    {
        return false;
    }

	public Vector2 GetRollDirection(bool move_in_sense, Vector2 move_direction, Valrarel.DirectionEnum face_direction)
    {
        return Vector2.zero;
    }

    public Vector2 GetAimAxis(Vector2 current_aim_axis, Priterix.Player.Input.InputStatesEnum input_state, Vector2 move_axis, Vector2 sensed_aim_axis, bool can_set_aim_axis_on_move_axis)
    {
        return sensed_aim_axis;
    }

	public bool GetSoulSacrificeInputState()
    {
        return false;
    }

	public bool GetIsDivineRelicRequested()
	{
		return false;
	}

	public bool GetIsInteractRequested() 
    {
        return false;
    }

    public bool GetPotionUseInputState(int potion_index, bool current_potion_in_use_state)
    {
        return false;
    }

    public bool GetPrimaryAttackInputState()
    {
        return false;
    }

	public bool GetSecondaryAttackInputState()
    {
        return false;
    }

	/// <summary>
	/// Returns false, which tells callers no aim is sensed. The out value is the face aim recorded
	/// on Enter.
	/// </summary>
	public bool GetSensedFaceAimAxis(Priterix.Player.PlayerBase player, out Vector2 vec)
    {
        vec = last_aim_direction_;
        return false;
    }

	public bool GetSensedWeaponAimAxis(Priterix.Player.PlayerBase player, out Vector2 vec)
    {
        vec = last_aim_direction_;
        return false;
    }

	public bool GetSensedMoveAxis(out Vector2 vec)
    {
        vec = last_aim_direction_;
        return false;
    }

    protected override void BeforeFirstUpdate(int event_code, object sender, params object[] event_parameters) {
    }
   
    protected override void Enter(int event_code, object sender, params object[] event_parameters) {
        AIPlayerEvents event_enum = (AIPlayerEvents)event_code;

        // Any event code other than these two leaves target_ at its previous value.
        switch (event_enum) {
            case AIPlayerEvents.TARGET_REACHED:
                // TARGET_REACHED must carry a boxed Vector3 as its first parameter, or the
                // unboxing throws.
                target_ = (Vector3)event_parameters[0];
                break;
            case AIPlayerEvents.AI_TO_STAND:
                target_ = player_.transform.position;
                break;
        }

        last_aim_direction_ = player_.pPlayerInputsController.pFaceAimDirection;
    }
    
    protected override void Exit(int event_code, object sender, params object[] event_parameters) {
    }
    
    protected override void LateUpdate() {
    }

    protected override void Update() {
        // Pins the player to target_ on every update.
        player_.transform.position = target_;
    }

    public override void CheckNotification(object sender, params object[] notification_parameters) {
    }
}
