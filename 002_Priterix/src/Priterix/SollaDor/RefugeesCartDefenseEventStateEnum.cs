/*
 * Four cart-defense quest states, implicit 0 to 3, with Finding first.
 */
namespace Priterix.SollaDor
{
    public enum RefugeesCartDefenseEventStateEnum
    {
        Finding,
        Saving,
        Victory,
        QuestDone
    }
}
