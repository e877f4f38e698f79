/*
 * Registers a bool version of SetFieldCinemaActorEvent as a cutscene item, with no members of its
 * own.
 */
using UnityEngine;

using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set bool field", CutsceneItemGenre.ActorItem)]
    public class SetBoolFieldCinemaActorEvent : SetFieldCinemaActorEvent<bool>
    {
    }
}
