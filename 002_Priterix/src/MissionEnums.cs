/*
 * The kinds a Mission asset is set up with: how hard it is (MissionUI, MissionManager), the grade
 * of a slot on it (MissionSlotUI), and what a drop, hazard or enemy-effect mission changes in the
 * run (DropMission, HazardMission, EnemyEffectMission). The drop, hazard and enemy kinds follow
 * the game's loot types, hazards and enemy families.
 */
public enum MissionDifficulties
{
	Easy,
	Medium,
	Hard,
}

public enum MissionGrades
{
	MainRun,
	SideKick,
	SideQuest,
}

public enum MissionDrops
{
	HealthGlobe,
	Energy,
	Soul,
	Rune,
	DivineRelic,
	Part,
}

public enum MissionHazards
{
	Spike,
	CrossSpikes,
	Explosive,
	PoisonArea,
	PoisonGas,
	SandHole,
	MagnetStone,
	SpiderWeb,
	WallTurret,
}

public enum MissionEnemyTypes
{
	Goblin,
	Spider,
	Worm,
	Bat,
	Jelly,
	Scorpion,
	Ghost,
	Skeleton,
}

public enum MissionEnemyEffects
{
	HealthUp,
	HealthDown,
	DamageUp,
	DamageDown,
	SpeedUp,
	SpeedDown,
}
