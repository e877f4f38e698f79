/*
 * One-shot FMOD event helpers: play an event once at a position, at a component's position,
 * or attached to a component's game object so the sound follows it.
 */
using UnityEngine;

namespace Valrarel.Utilities
{
    public static class FMODUtility
    {
        #region One shots
        /// <summary>
        /// Plays the FMOD event once at the given position
        /// </summary>
        public static void PlayFMODOneShot(Vector3 position, string event_path)
        {
            FMODUnity.RuntimeManager.PlayOneShot(event_path, position);
        }

        /// <summary>
        /// Plays the FMOD event once at the position of the component's game object
        /// </summary>
        public static void PlayFMODOneShot(Component component, string event_path)
        {
            PlayFMODOneShot(component.transform.position, event_path);
        }

        /// <summary>
        /// Plays the FMOD event once attached to the component's game object (the sound follows it)
        /// </summary>
        public static void PlayFMODOneShotAttached(Component component, string event_path)
        {
            FMODUnity.RuntimeManager.PlayOneShotAttached(event_path, component.gameObject);
        }
        #endregion
    }
}
