/*
 * Generated event codes of the Priterix HFSM project settings (enemy and player HFSMs).
 * Values match the raw codes the generated HFSMs use for the same transitions (e.g. 46 ends an
 * animation or a timed state, 75 resets a pooled HFSM to its initial state, 132 halts it).
 */
public enum Priterix_EventsEnum
{
	// DarkWizard: Move to Player -> Stand.
	MOVE_COMPLETE = 0,
	// End of the current animation (spawn corruption, ritual summon, being spawned).
	ANIMATION_COMPLETE = 46,
	// Pushed when a pooled instance is acquired: back to the initial state.
	ACTIVATE = 75,
	// DarkWizard stand: random move.
	DARK_WIZARD_BEHAVIOR1 = 101,
	// DarkWizard stand: move to player.
	DARK_WIZARD_BEHAVIOR2 = 102,
	// Halt (stun, freeze): leads to the Halt state.
	BEING_INTERRUPTED = 132,
	// CheckForRitual: a ritual needs this summoner.
	RITUAL = 148,
	// No ritual or the ritual wait is over: back to behaviour.
	IDLE_COMPLETE = 149,
	// Player HFSMs (raw codes of the Father, Son01/02, Daughter01 and Lucy HFSMs).
	// Roll, attack start/end, death and the like: the state's animation is over, back to Stand Move.
	ANIMATION_END = 11,
	// Roll -> Primary attack (John).
	RollAttack = 3,
	// Stand Move Select -> Stand / Move.
	Player_StandWaiting = 70,
	Player_MoveWithNoSprint = 73,
	// Primary Attack Select -> PrimaryAttack01 / 02 (also Roll -> primary attack).
	Player_PrimaryAttack1 = 80,
	Player_PrimaryAttack2 = 81,
	// Linda: secondary attack input released -> shoot.
	LINDA_WEAPON_SEC_SHOOTING = 93,
	// Stand / Move -> the sheathed (sprint) twins.
	Player_PlayerCanSprint = 107,
	// Linda: PAttack Parent -> PrimaryAttackEnd.
	CAPABILITY_PRIMARY_ATTACK_END = 112,
	// Linda: the delay between her shots is over: Weapon Pause -> Weapon Shoot (as RANGE_READY).
	INTERNAL_PRIMARY_ATTACK_END = 83,
	// Linda: Roll -> Stand Move Parent.
	INTERNAL_ROLL_END = 142,
	// Enemy HFSMs (raw codes of the Nohar HFSM and its shield).
	// Ray attack over: Nohar's shield dies (the shield HFSM's Die edge).
	IS_TOUCHING = 17,
	// Should Ray -> Ray Attack Start (target in ray range).
	RANGE_READY = 83,
	// Should Ray -> In Minimum (target still too far for the ray).
	NEARBY = 88,
	// Ray Attack -> Ray End Cooldown (Nohar died during the ray).
	IS_HIT = 110,
	// In Minimum -> Out of Minimum (target left the minimum distance).
	TOO_FAR = 124,
	// Should Melee Attack -> Melee or Ray Behavior Choose.
	READY = 125,
	// No generated HFSM of this part has an edge for these (IceAbsorber states, Wait For Attack):
	// free codes.
	AttackStarted = 150,
	IaFirstTimeNotify = 151,
	IaToSummonNotify = 152,
	// Scorpion and ScorpionKing HFSMs.
	// In Reach -> Out of Reach (target no longer within the reach distance).
	TARGET_NOT_REACHED = 87,
	// Decide -> normal attack (short reach) / frost attack (long reach).
	ShortRangeReachedReach = 97,
	LongRangeReachedReach = 98,
	// Phase 1 -> phase 2 -> phase 3 by health.
	ENTER_MID_HEALTH_PHASE = 99,
	ENTER_LOW_HEALTH_PHASE = 100,
	// Check for Eggs -> Egg throw.
	THROWEGG = 106,
	// Check for Eggs -> Force Egg Spawn; Check for Babies -> Spawn Babies.
	SPAWN = 127,
}
