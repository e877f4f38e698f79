/*
 * Four implicit phases around pushing to an HFSM; None is 0, hence the default.
 */
namespace Priterix.SollaDor
{
    public enum HFSMProceduralEventState
    {
        None,
        PrePushingToHFSM,
        PushingToHFSM,
        PostPushingToHFSM
    }
}
