/*
 * Starts level music and ambience on load and stops them on unload by sending messages to the
 * receiver named MusicManager. Music uses emitter 0 and ambience uses emitter 1. Each is started
 * or stopped only when its FMOD event has a non-empty path, so an unset event is skipped.
 */
using Valrarel.FMOD;
using System.Collections.Generic;
using Priterix.LevelGeneration.Copenhagen;

namespace Priterix.LevelGeneration.Music {
    public class MusicMatrixPassDataLoader : MatrixPassDataLoaderBase {
        /// <summary>
        /// Emitter slots sent with every play and stop message; the tooltips below refer to the
        /// same indices.
        /// </summary>
        public const int kMusicEmitterIndex = 0;
        public const int kAmbientEmitterIndex = 1;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("Global music emitter[0]")]
        private FMODEvent music_;

        [UnityEngine.SerializeField, UnityEngine.Tooltip("Global music emitter[1]")]
        private FMODEvent ambient_;


        #region override

        /// <summary>
        /// This loader needs no pass data.
        /// </summary>
        public override List<System.Type> GetRequiredDataTypes() {
            return null;
        }

        protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas) {
            string music_path = music_.GetEventPath();
            if (!string.IsNullOrEmpty(music_path)) {
                // The payload is an object array of command, emitter index, event path and a false
                // flag, so its order must match what the receiver expects.
                Valrarel.Messaging.Hermes.sSingleton.DeliverMessage(new Valrarel.Messaging.HermesMessage("MusicManager", new object[] { ConstValues.Messaging.MusicManager.kPlayMusic, kMusicEmitterIndex, music_path, false }));
            }

            string ambient_path = ambient_.GetEventPath();
            if (!string.IsNullOrEmpty(ambient_path)) {
                Valrarel.Messaging.Hermes.sSingleton.DeliverMessage(new Valrarel.Messaging.HermesMessage("MusicManager", new object[] { ConstValues.Messaging.MusicManager.kPlayMusic, kAmbientEmitterIndex, ambient_path, false }));
            }
        }

        protected override void UnloadingData(SceneExitModeEnum exit_mode) {
            // The path is read again rather than cached, so a stop is sent for each emitter whose
            // event is set at unload time.
            if (!string.IsNullOrEmpty(music_.GetEventPath())) {
                Valrarel.Messaging.Hermes.sSingleton.DeliverMessage(new Valrarel.Messaging.HermesMessage("MusicManager", new object[] { ConstValues.Messaging.MusicManager.kStop, kMusicEmitterIndex }));
            }

            if (!string.IsNullOrEmpty(ambient_.GetEventPath())) {
                Valrarel.Messaging.Hermes.sSingleton.DeliverMessage(new Valrarel.Messaging.HermesMessage("MusicManager", new object[] { ConstValues.Messaging.MusicManager.kStop, kAmbientEmitterIndex }));
            }
        }

        #endregion
    }
}
