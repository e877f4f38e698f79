/*
 * Cutscene event that sets a Texture field by reflection.
 */
using CinemaDirector;
using UnityEngine;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set texture field", CutsceneItemGenre.ActorItem)]
    public class SetTextureFieldCinemaActorEvent : SetFieldCinemaActorEvent<Texture>
    {
    }
}
