/*
 * Names the moments at which an activation check can run; values are implicit, 0 to 6, with
 * InvalidActivationCheckTime last.
 */
namespace Priterix.SollaDor
{
    public enum ActivationCheckTime
    {
        BeforeLoadingScene,
        CreatingMatrix,
        BeforeStartingPlaceLevels,
        BeforeLoadingHome,
        LeavingHome,
        EnteringHomeInitialState,
        InvalidActivationCheckTime
    }
}
