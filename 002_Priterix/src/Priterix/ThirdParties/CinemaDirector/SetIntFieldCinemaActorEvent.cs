/*
 * Cutscene event that sets an int field by reflection.
 */
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set int field", CutsceneItemGenre.ActorItem)]
    public class SetIntFieldCinemaActorEvent : SetFieldCinemaActorEvent<int>
    {

    }
}
