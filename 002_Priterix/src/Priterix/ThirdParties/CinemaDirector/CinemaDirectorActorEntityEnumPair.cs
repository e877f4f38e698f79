/*
 * Serializable pairing of a CinemaDirector ActorTrackGroup with the EntityEnum of the narrative
 * entity that should play it.
 */
using CinemaDirector;
using UnityEngine;
using Valrarel;
using Priterix.Narrative;

namespace Priterix.ThirdParties.CinemaDirector
{
    [System.Serializable]
    public class CinemaDirectorActorEntityEnumPair : Pair<ActorTrackGroup, EntityEnum>
    {
        public CinemaDirectorActorEntityEnumPair (ActorTrackGroup actor, EntityEnum entity_enum) :
            base(actor, entity_enum)
        {
            
        }
    }
}
