/*
 * Extension methods that sort a Cutscene's State into runtime playback (Playing) or editor preview
 * activity (PreviewPlaying, Scrubbing or Paused).
 */
using CinemaDirector;

namespace Priterix.ThirdParties.CinemaDirector
{
    public static class CinemaDirectorUtility
    {
        public static bool GetIsPlaying(this Cutscene cutscene)
        {
            return cutscene.State == Cutscene.CutsceneState.Playing;
        }
        public static bool GetIsPlayingInEditor(this Cutscene cutscene)
        {
            return cutscene.State == Cutscene.CutsceneState.PreviewPlaying ||
                   cutscene.State == Cutscene.CutsceneState.Scrubbing ||
                   cutscene.State == Cutscene.CutsceneState.Paused;
        }
    }
}
