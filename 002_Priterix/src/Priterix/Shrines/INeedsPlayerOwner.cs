/*
 * Internal contract through which a PlayerBase is handed to an implementer as owner.
 */
using Priterix.Player;

namespace Priterix.Shrines
{
    interface INeedsPlayerOwner
    {
        void setOwner(PlayerBase player);
    }
}
