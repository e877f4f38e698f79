/*
 * Five loader states, implicit 0 to 4, with WaitingForPlayer first and the default.
 */
namespace Priterix.Utilities
{
    public enum InGameCutsceneLoaderState
    {
        WaitingForPlayer,
        CutsceneStarted,
        Replaced,
        Unloaded,
        PlayerIsWaiting
    }
}
