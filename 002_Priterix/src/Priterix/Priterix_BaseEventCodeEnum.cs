/*
 * Base event codes of the Priterix HFSM project settings that a state pushes to leave itself. The
 * value is the raw code of the same transition in the generated HFSMs: LucyHFSM leaves
 * PrimaryAttack for Stand Move on 4 (the attack button is no longer held when a shot ends).
 */
public enum Priterix_BaseEventCodeEnum
{
	STATE_POP = 4,
}
