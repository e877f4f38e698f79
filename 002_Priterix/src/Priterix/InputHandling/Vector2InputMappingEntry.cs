/*
 * One mapped 2D input: four keys read as axes (each component -1, 0 or 1, normalized), or the mouse
 * position relative to a pivot on the screen (the screen center without a pivot) as a direction.
 */
using System;
using UnityEngine;

namespace Priterix.InputHandling
{
	[Serializable]
	public class Vector2InputMappingEntry
	{
		#region Fields
		[SerializeField]
		private Vec2InputType input_type_;

		[SerializeField]
		private KeyCode up_key_;

		[SerializeField]
		private KeyCode down_key_;

		[SerializeField]
		private KeyCode left_key_;

		[SerializeField]
		private KeyCode right_key_;
		#endregion

		#region Constructors
		public Vector2InputMappingEntry()
		{
		}

		public Vector2InputMappingEntry(KeyCode up_key, KeyCode down_key, KeyCode left_key, KeyCode right_key)
		{
			input_type_ = Vec2InputType.Axes;
			up_key_ = up_key;
			down_key_ = down_key;
			left_key_ = left_key;
			right_key_ = right_key;
		}

		public Vector2InputMappingEntry(Vec2InputType input_type)
		{
			input_type_ = input_type;
		}
		#endregion

		#region Methods
		/// <summary>
		/// The input holds a non-zero value
		/// </summary>
		public bool pActive
		{
			get { return GetValue() != Vector2.zero; }
		}

		/// <summary>
		/// The input's value; the pivot (null: the screen center) is the origin of the mouse direction
		/// </summary>
		public Vector2 GetValue(Transform pivot = null)
		{
			switch (input_type_)
			{
				case Vec2InputType.Axes:
					return new Vector2(GetKeyAxis(left_key_, right_key_), GetKeyAxis(down_key_, up_key_)).normalized;
				case Vec2InputType.RelativeMousePos:
					Vector2 origin = new Vector2(Screen.width / 2f, Screen.height / 2f);
					if (pivot != null && Camera.main != null)
					{
						origin = Camera.main.WorldToScreenPoint(pivot.position);
					}
					return ((Vector2)Input.mousePosition - origin).normalized;
				default:
					return Vector2.zero;
			}
		}

		private static float GetKeyAxis(KeyCode negative_key, KeyCode positive_key)
		{
			float value = 0f;
			if (negative_key != KeyCode.None && Input.GetKey(negative_key))
			{
				value -= 1f;
			}
			if (positive_key != KeyCode.None && Input.GetKey(positive_key))
			{
				value += 1f;
			}

			return value;
		}
		#endregion
	}
}
