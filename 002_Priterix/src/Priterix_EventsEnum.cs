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
}
