/*
 * Input source kinds for buttons and 2D vectors, plus a delegate that returns a time value.
 */
using UnityEngine;

namespace Priterix.InputHandling {
	public enum ButtonInputType {
		KeyboardButton = 0x00,
		MouseButton = 0x01,
		Axis = 0x02
	}
	public enum Vec2InputType {
		Axes = 0x00,
		/// <summary>
		/// 화면 중앙 기준
		/// </summary>
		RelativeMousePos = 0x01
	}
	public delegate float TimeGetterDelegate( );
}
