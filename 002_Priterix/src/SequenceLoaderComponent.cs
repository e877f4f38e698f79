/*
 * Plays a cinematic sequence at a given transform, either at Awake, at Start or when called, as
 * playe_condition_ selects. When it finishes, OnFinished is raised. PlaySequence takes the
 * position when it is called. Awake runs before Start, so AtAwake plays earlier than AtStart.
 * Manual leaves playing to PlaySequence or its event handler.
 */
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Valrarel.Events;
using Priterix.Player;
using Priterix.Narrative;
using Priterix.Utilities;

public class SequenceLoaderComponent : MonoBehaviour {

    [SerializeField] private SequenceAsset sequence_;
    [SerializeField] private Transform position_;
    [SerializeField] private bool add_current_players_;
    [SerializeField] private List<EntityEnum> additional_entities_;
    [SerializeField] private ActivationModeEnum playe_condition_ = ActivationModeEnum.Manual;

    public event SequenceFinishedDelegate OnFinished;

    /// <summary>
    /// Can be replaced at runtime; the next PlaySequence and the finish event use the new asset.
    /// </summary>
    public SequenceAsset pSequence { get { return sequence_; } set { sequence_ = value; } }

    private void Start() {
        if (playe_condition_ == ActivationModeEnum.AtStart) {
            PlaySequence();
        }
    }

    private void Awake() {
        if (playe_condition_ == ActivationModeEnum.AtAwake) {
            PlaySequence();
        }
    }

    public void PlaySequence() {
        CinematicUtility.StartSequence(sequence_, position_.position, add_current_players_, additional_entities_,
            (SequenceComponent sequence) => {
                RaiseOnFinish();
            }
        );
    }

    private void PlaySequence_EventHandler(object sender, object parameter) {
        PlaySequence();
    }

    private void RaiseOnFinish() {
        if (OnFinished != null) {
            // Handlers get the component from the sequence asset, not the SequenceComponent passed
            // to the finish callback.
            OnFinished(sequence_.GetSequenceComponent());
        }
    }
}
