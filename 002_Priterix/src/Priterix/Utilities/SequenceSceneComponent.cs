/*
 * Starts a cinematic sequence at a custom scene through CinematicUtility, either from a direct
 * call or from an event handler.
 */
namespace Priterix.Utilities {
    using System.Collections.Generic;
    using UnityEngine;
    using Narrative;

    public class SequenceSceneComponent : MonoBehaviour {

        public void StartSequence(SequenceAsset sequence_asset, bool add_current_players, 
            List<EntityEnum> additional_entities, SequenceFinishedDelegate on_finished) {
            CinematicUtility.StartSequenceAtCustomScene(sequence_asset, add_current_players, additional_entities, on_finished);
        }

        public void StartSequence_EventHandler(object sender, object parameters) {
            // Expects parameters to be an object array whose element 1 holds a second array of
            // sequence asset, add-players flag, extra entities and finish callback. A missing or
            // wrong flag throws at the bool cast, while the other three become null.
            var converted_params = (object[])((object[])parameters)[1];
            var sequence = converted_params[0] as SequenceAsset;
            var add_current_players = (bool)converted_params[1];
            var additional_entities = converted_params[2] as List<EntityEnum>;
            var on_finisehd = converted_params[3] as SequenceFinishedDelegate;
            StartSequence(sequence, add_current_players, additional_entities, on_finisehd);
        }
    }
}
