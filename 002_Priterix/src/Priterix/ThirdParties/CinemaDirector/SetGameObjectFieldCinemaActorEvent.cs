/*
 * Cutscene event that sets a GameObject field by reflection.
 */
using CinemaDirector;
using UnityEngine;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set game object field", CutsceneItemGenre.ActorItem)]
    public class SetGameObjectFieldCinemaActorEvent : SetFieldCinemaActorEvent<GameObject>
    {
    }
}
