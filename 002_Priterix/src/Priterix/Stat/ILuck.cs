/*
 * Contract exposing a luck value as an IStat object.
 */
using Valrarel.Data;

namespace Priterix.Stat
{
    public interface ILuck
    {
        IStat GetLuckStat();
    }
}
