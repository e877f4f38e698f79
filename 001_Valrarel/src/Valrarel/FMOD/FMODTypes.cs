/*
 * Callback for a stopped FMOD event, also reporting whether it was aborted.
 */
using UnityEngine;

namespace Valrarel.FMOD
{
    public delegate void FMODEventStoppedDelegate(ValrarelSoundEmitter valrarel_emitter, int emitter_index, string event_path, bool is_aborted);
}
