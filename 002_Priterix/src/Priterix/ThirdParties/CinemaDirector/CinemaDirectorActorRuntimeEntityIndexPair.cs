/*
 * Serializable pairing of a CinemaDirector ActorTrackGroup with an index into the list of entities
 * spawned at runtime for a sequence.
 */
using CinemaDirector;
using UnityEngine;
using Valrarel;

namespace Priterix.ThirdParties.CinemaDirector
{
    [System.Serializable]
    public class CinemaDirectorActorRuntimeEntityIndexPair : Pair<ActorTrackGroup, int>
    {
        public CinemaDirectorActorRuntimeEntityIndexPair(ActorTrackGroup actor, int index) :
            base(actor, index)
        {
            
        }
    }
}
