/*
 * Three handle actions: None at 0, then Push and Pop.
 */
namespace Priterix.ThirdParties.CinemaDirector
{
    public enum MimicManorHandleAction
    {
        None,
        Push,
        Pop
    }
}
