/*
 * Cutscene event that sets a float field by reflection.
 */
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set float field", CutsceneItemGenre.ActorItem)]
    public class SetFloatFieldCinemaActorEvent : SetFieldCinemaActorEvent<float>
    {

    }
}
