/*
 * The kinds a Mission asset is set up with: how hard it is (MissionUI, MissionManager), the grade
 * of a slot on it (MissionSlotUI), and what a drop, hazard or enemy-effect mission changes in the
 * run (DropMission, HazardMission, EnemyEffectMission). No file names a drop, hazard or enemy kind
 * yet, so those hold no members.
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
}

public enum MissionHazards
{
}

public enum MissionEnemyTypes
{
}

public enum MissionEnemyEffects
{
}
