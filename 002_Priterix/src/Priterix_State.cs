/*
 * State ids of the Priterix project as ChargerHFSM uses them, as plain ints: the common enemy states
 * keep the ids they have in the other enemy HFSMs, the charger's own states take ids of their own.
 */
public static class Priterix_State
{
	public const int Enemy_Common_Wait_Out_of_Screen = 224;
	public const int Enemy_Common_Main = 340;
	public const int Enemy_Common_Out_of_Sense = 428;
	public const int Enemy_Common_In_Sense = 429;
	public const int Enemy_Common_Stand = 430;
	public const int Enemy_Common_RandomMove = 431;
	public const int Common_Behavior = 535;
	public const int Enemy_Common_Dead = 655;
	public const int Enemy_Common_Move_To_Player = 662;
	public const int Enemy_Common_Initial = 1075;
	public const int Enemy_Common_Die = 2201;
	public const int Enemy_Charger_Attack_Start = 2202;
	public const int Enemy_Charger_Attack = 2203;
}
