/*
 * Fourteen quest states, numbered 0 to 13 in order: three plant steps and three wood steps, each
 * trio followed by an all-found state.
 */
namespace Priterix.SollaDor
{
    public enum PetFindingEventStateEnum
    {
        InLevelFinding,
        InLevelSaving,
        InLevelPetFound,
        InHomeSickQuestSet,
        Plant1Found,
        Plant2Found,
        Plant3Found,
        AllPlantsFound,
        InHomeNestQuestSet,
        Wood1Found,
        Wood2Found,
        Wood3Found,
        AllWoodFound,
        QuestDone
    }
}
