/*
 * Event codes of the baby scorpion's HFSM (BabyScorpionHFSM) and of BabyScorpionAroundPlayerState,
 * named by what happens. They keep the raw codes of the same transitions in the other enemy HFSMs
 * (e.g. QueenSpiderHFSM, built on the same state ids): 33 the enemy is revealed, 35/36 sense,
 * 39/87 reach, 46 a timed move or a halt is over, 11 an animation is over, 94 hit, 17 corpse throw,
 * 75 back to Initial, 132 halt, -1 no event. Moving around the player has a code of its own.
 */
public static class EVENT
{
	public const int Auto = -1;
	public const int OnHasArrived = 11;
	public const int OnCorpseThrow = 17;
	public const int OnRevealed = 33;
	public const int OnTargetEnteredToSenseRegion = 35;
	public const int OnTargetLeavedFromSenseRegion = 36;
	public const int OnTargetEnteredToReachRegion = 39;
	public const int OnRandomMoveDone = 46;
	public const int UnhaltHFSMTemprarily = 46;
	public const int OnClearScreen = 75;
	public const int OnTargetLeavedFromReachRegion = 87;
	public const int OnHit = 94;
	public const int HaltHFSMTemprarily = 132;
	public const int NotifyBabyScorpionAroundPlayerDone = 170;
}
