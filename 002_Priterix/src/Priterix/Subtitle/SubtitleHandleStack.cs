/*
 * Handle stack type fixed to SubtitleHandle and owned by the subtitle manager.
 */
namespace Priterix.Subtitle
{
    public class SubtitleHandleStack : Valrarel.Handle.ControlHandleStack<SubtitleHandle>
    {
    }
}
