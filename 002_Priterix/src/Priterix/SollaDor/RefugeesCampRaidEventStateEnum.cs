/*
 * Four raid quest states with implicit values 0 to 3.
 */
namespace Priterix.SollaDor
{
    public enum RefugeesCampRaidEventStateEnum
    {
        Finding,
        Fight,
        Victory,
        QuestDone
    }
}
