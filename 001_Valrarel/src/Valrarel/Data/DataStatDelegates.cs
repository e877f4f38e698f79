/*
 * Callback signatures that pass a stat or a stat modification handler.
 */
using UnityEngine;

namespace Valrarel.Data
{
    public delegate void StatDelegate(IStat stat);
    public delegate void StatModificationHandlerDelegate(StatModificationHandler stat_modifier);
}
