/*
 * A character whose energy is focus (Linda, Lucy): the focus conditions of their HFSMs ask it
 * whether the focus is running.
 */
namespace Priterix.Player
{
	public interface FocusBasedPlayer
	{
		bool isInFocus();
	}
}
