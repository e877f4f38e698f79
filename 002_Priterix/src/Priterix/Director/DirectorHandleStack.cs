/*
 * Handle stack specialized to DirectorHandle, with no members of its own.
 */
using Valrarel.Handle;

namespace Priterix.Director
{
	public class DirectorHandleStack : ControlHandleStack<DirectorHandle>
	{
	}
}
