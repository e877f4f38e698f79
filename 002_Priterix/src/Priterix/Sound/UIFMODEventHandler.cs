/*
 * Adds no members; everything it offers comes from the FMODEventHandlerComponent base.
 */
using UnityEngine;

namespace Priterix.Sound
{
    public class UIFMODEventHandler : Valrarel.FMOD.FMODEventHandlerComponent
    {
    }
}
