/*
 * Selects how a progress bar label is formatted; values are implicit, 0 to 4, with
 * CurrentSlashFull as the default.
 */
namespace Priterix.UI
{
    public enum ProgressBarLabelTextMode
    {
        /* current/max */
        CurrentSlashFull,
        /* 34% */
        CurrentPercentage,
        /* 34%->34 */
        JustValue,
        /* 34%->13/34 */
        RealValue,
        /* 34%->13.5->13/34 */
        RealValueFloor
    }
}
