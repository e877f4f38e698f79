using System;
using Valrarel.Handle;
using UnityEngine;
using Priterix.GameManager;

namespace Priterix.Home
{
	/// <summary>
	/// Control handle stack for home objects
	/// </summary>
	[Serializable]
	public class ManorHandleStack : ControlHandleStack<ManorManagerHandle>
	{
    }
}
