/*
 * Marker attribute that holds no data.
 */
using System;
using UnityEngine;

namespace Valrarel
{
	public class LightComponentAttribute : Attribute
	{
		public LightComponentAttribute()
		{

		}
	}
}
