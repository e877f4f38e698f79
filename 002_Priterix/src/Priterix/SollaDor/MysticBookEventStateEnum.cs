/*
 * Five quest states, numbered 0 to 4 in declaration order.
 */
namespace Priterix.SollaDor
{
    public enum MysticBookEventStateEnum
    {
        InLevelFinding,
        InLevelBookFound,
        InHomeQuestSet,
        CipherFound,
        QuestDone
    }
}
