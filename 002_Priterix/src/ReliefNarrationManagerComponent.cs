/*
 * Plays narration events in random order on interaction. Each playback disables the interactible
 * and collider until the sound stops. The list is reshuffled after every event has played once, so
 * none repeats within a round.
 */
using UnityEngine;
using Valrarel.FMOD;
using Valrarel.Events;
using System.Collections.Generic;
using Priterix.Utilities;
using Valrarel.Pool;

public class ReliefNarrationManagerComponent : MonoBehaviour {

    [SerializeField]
    private ValrarelSoundEmitter sound_emitter_;
    [SerializeField]
    private List<Valrarel.FMOD.FMODEvent> events_;

    private int count_ = 0;

    private InGameInteractibleComponent interactible_;
    private Collider2D collider_;

	[EventTarget]
	private void Initilize (PooledObjectComponent pool_component) 
	{
        RandomizeEvents(events_);
        count_ = 0;
		collider_ = GetComponent<Collider2D>();
		collider_.enabled = true;
	}

    [EventTarget]
    private void OnInteract_PlayRandomeEvent(InGameInteractibleComponent interactible)
    {
        interactible_ = interactible;
        interactible_.enabled = false;
        collider_.enabled = false;
        // events_ must not be empty, since count_ % 0 throws; the modulo never changes the index
        // because count_ is reset before it reaches Count.
        sound_emitter_.Play(0, events_[count_ % events_.Count].GetEventPath(), false, OnEventStoped);

        ++count_;

        if(count_ >= events_.Count)
        {
            RandomizeEvents(events_);
            count_ = 0;
        }
    }
    
    void RandomizeEvents(List<Valrarel.FMOD.FMODEvent> events)
    {
        int collection_size = events.Count;

        for (int i = 0; i < collection_size; i++)
        {
            // Fisher-Yates shuffle: the int Range gives an index from i to Count-1, so each
            // position swaps with itself or a later one.
            int rn = Random.Range(i, collection_size);

            Valrarel.FMOD.FMODEvent swapped_event = events[i];
            events[i] = events[rn];
            events[rn] = swapped_event;
        }
    }
    

    void OnEventStoped(ValrarelSoundEmitter valrarel_emitter, int emitter_index, string event_path, bool is_aborted)
    {
        interactible_.enabled = true;
        collider_.enabled = true;
    }

}
