/*
 * Generated event codes of the pet HFSM project settings (CombatPetHFSM, CombatPetRangeHFSM,
 * StunPetHFSM). Values match the raw codes of the same transitions in CombatPetRangeHFSM and StunPetHFSM.
 */
public enum PetProject_EventsEnum
{
	// Idle -> Follow Player.
	PLAYER_FOLLOW_START = 3,
	// Follow Player -> Idle (player reached).
	PLAYER_FOLLOW_STOP = 4,
	// Attack -> Idle.
	ATTACK_END = 7,
	// Normal / Return To Player -> Respawn (player lost or too far).
	RESPAWN = 8,
	// Out of Sense -> In Sense (an enemy is seen).
	ATTACK_START = 9,
	// Follow Enemy -> In Reach.
	ATTACK_PLAYER_TARGET = 10,
	// In Sense -> Out of Sense (no enemy left).
	ATTACK_STOP = 11,
	// In Reach / Idle -> Follow Enemy.
	ENEMY_OUT_OF_REACH = 12,
	// Normal -> Return To Player.
	RECALL_TO_PLAYER = 13,
	// Respawn / Return To Player -> Normal.
	RESPAWN_COMPLETED = 14,
	// Loot gatherer pet: Idle -> Follow Loot (no generated HFSM of this part has the edge: a free code).
	COMBAT_LOOTSEEN = 15,
}
