/*
 * Enumerations for enemy behaviour symbols, enemy character identifiers and enemy size classes.
 */
namespace Priterix.Enemy {
	public enum EnemyBehaviourSymbolEnum {
		StayInStand = 0x01,
		SkipEmptyAnimationState = 0x02,
	}
	/// <summary>
	/// Values are explicit and contiguous from 0 to 0x24, giving 37 characters; each entry keeps
	/// its number no matter where it sits in the list.
	/// </summary>
	public enum EnemyCharacterEnum {
		DarkWorm = 0x00,
		DarkClaw = 0x01,
		KnifeThrowerGoblin = 0x02,
		VomiterGoblin = 0x03,
		Vomiter_Worm = 0x04,
		Bat = 0x05,
		GreenSpider = 0x06,
		SpiderQueen = 0x07,
		RedSpider = 0x08,
		AttackerCrawler = 0x09,
		ArcherGoblin = 0x0A,
		MasherGoblin = 0x0B,
		GoblinKing = 0x0C,
		Ghost = 0x0D,
		JellyDad = 0x0E,
		JellySon = 0x0F,
		JellyGrandson = 0x10,
		Kamikaze = 0x11,
		FireBreather = 0x12,
		Charger = 0x13,
		IceSlipper = 0x14,
		IceMage = 0x15,
		Scorpion = 0x16,
		DeadBois = 0x17,
		IceAbsorber = 0x18,
		SpearSoldier = 0x19,
		PoisonMaggot = 0x1A,
		SpitterWorm = 0x1B,
		ChainBall = 0x1C,
		Skeleton = 0x1D,
		DarkShaman = 0x1E,
		DarkWizard = 0x1F,
		GoblinQueen = 0x20,
		Nohar = 0x21,
		NoharShield = 0x22,
		Mummy = 0x23,
		BabyScorpion = 0x24,
	}
	/// <summary>
	/// Members take implicit values from 0 (Tiny) to 4 (Huge), so numeric comparisons follow
	/// declaration order.
	/// </summary>
	public enum EnemySize//몬스터별 기본 크기
	{
		Tiny,   // 초소형
		Small,  // 2각
		Medium, // 4각
		Big,    // 과대형 
		Huge    // 중보스
	};
}
