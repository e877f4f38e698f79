/*
 * Cutscene event that sets a ScriptableObject field by reflection.
 */
using CinemaDirector;
using UnityEngine;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set asset field", CutsceneItemGenre.ActorItem)]
    public class SetScriptableObjectCinemaActorEvent : SetFieldCinemaActorEvent<ScriptableObject>
    {
    }
}
