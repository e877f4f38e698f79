/*
 * Parameterless void callback shape for a cancel-button click notification.
 */
namespace Priterix.UI
{
    public delegate void CancelButtonClickedDelegate();
}
