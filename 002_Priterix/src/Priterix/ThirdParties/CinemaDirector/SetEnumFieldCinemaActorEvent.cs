/*
 * Cutscene event that sets an enum field by reflection, handling the value as an int.
 */
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
    [CutsceneItem("Valrarel/Reflection", "Set enum field", CutsceneItemGenre.ActorItem)]
    public class SetEnumFieldCinemaActorEvent : SetFieldCinemaActorEvent<int>
    {
    }
}
