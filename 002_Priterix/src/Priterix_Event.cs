/*
 * Event codes of the Priterix project as ChargerHFSM and ChargerAttackState use them, as plain ints.
 * They keep the raw codes of the same transitions in the other enemy HFSMs: 33 the enemy enters the
 * screen, 35/36 sense, 46 a timed move is done, 11 an animation (attack start, attack, dying) is
 * over, 17 the enemy dies.
 */
public static class Priterix_Event
{
	public const int Enemy_Common_Dead = 11;
	public const int Enemy_Charger_Attack = 11;
	public const int Enemy_Charger_Attack_End = 11;
	public const int Enemy_Common_Die = 17;
	public const int Common_Enter_Screen = 33;
	public const int Common_Enter_Sense = 35;
	public const int Common_Leave_Sense = 36;
	public const int Enemy_Common_Random_Move = 46;
	public const int Enemy_Common_Random_Move_End = 46;
	public const int Enemy_Common_Move_To_Player_End = 46;
}
