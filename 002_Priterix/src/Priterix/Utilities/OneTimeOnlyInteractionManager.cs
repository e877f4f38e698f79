/*
 * Makes an interactible behave differently on first and later interactions, remembering the first
 * one as a named entry in the profile database. OnInteract fires OnFirstTimeInteract once, creates
 * the entry, then updates the interactible. Later calls fire OnLaterInteracts when it is set.
 * CheckAndSetStatus either disables the interactible after first use or keeps it enabled and marks
 * it important only until it has been used.
 */
using UnityEngine;
using Priterix.King;
using Valrarel.Events;

namespace Priterix.Utilities {
    [RequireComponent(typeof(InGameInteractibleComponent))]
    public class OneTimeOnlyInteractionManager : MonoBehaviour {

        [SerializeField]
        private InGameInteractibleComponent interactible_;
        [SerializeField, ValrarelEvent(typeof(OneTimeOnlyInteractionManager), "sender")]
        private ValrarelEvent OnFirstTimeInteract = null;
        [SerializeField, ValrarelEvent(typeof(OneTimeOnlyInteractionManager), "sender")]
        private ValrarelEvent OnLaterInteracts = null;

        [SerializeField]
        string profileSaveName = null;
        [SerializeField]
        private bool removeInteractibleUponFirstInteraction = false;

        public void OnAcquired(object sender, object parameters)
        {
            CheckAndSetStatus();
        }

        public void OnInteract(object sender, object parameters)
        {
            if (IsInteractedWith())
            {
                if (OnLaterInteracts != null)
                    OnLaterInteracts.InvokeEvent(this, this);
            }
            else
            {
                // The entry is created after the event fires, so handlers still see
                // IsInteractedWith() as false.
                OnFirstTimeInteract.InvokeEvent(this, this);
                SetInteractedWith();
                CheckAndSetStatus();
            }
        }

        private void CheckAndSetStatus()
        {
            // With removal off, an interactible that has been used stays enabled but loses its
            // important flag.
            if (removeInteractibleUponFirstInteraction && IsInteractedWith())
            {
                interactible_.enabled = false;
            }
            else
            {
                interactible_.enabled = true;

                if (IsInteractedWith())
                {
                    interactible_.pImportant = false;
                }
                else
                {
                    interactible_.pImportant = true;
                }
            }
        }

        public bool IsInteractedWith()
        {
            // An interaction counts as done whenever a profile entry named profileSaveName exists;
            // the entry's contents are not checked.
            return ProfileDataComponent.sSingleton.pDB.QueryByName(profileSaveName) != null;
        }

        public void SetInteractedWith()
        {
            ProfileDataComponent.sSingleton.pDB.QueryOrCreate(profileSaveName);
        }
    }
}
