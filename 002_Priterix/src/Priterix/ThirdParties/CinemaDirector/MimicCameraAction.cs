/*
 * Four camera actions; None is 0 and is therefore the default.
 */
namespace Priterix.ThirdParties.CinemaDirector
{
    public enum MimicCameraAction
    {
        None,
        PushMimic,
        PopMimicOrBlack,
        PushBlack
    }
}
