// The camera manager's stack of camera shots: the top CameraHandle is the one rendered.
using Valrarel.Handle;

namespace Priterix.CameraManager
{
	[System.Serializable]
	public class CameraHandleStack : ControlHandleStack<CameraHandle>
	{
	}
}
