/*
 * Four slot identifiers; only the first is explicit, and the rest follow as 1 to 3.
 */
namespace Priterix.Rune
{
    public enum RuneSlotEnum
    {
        RuneSlot0 = 0,
        RuneSlot1,
        RuneSlot2,
        RuneSlot3
    }
}
