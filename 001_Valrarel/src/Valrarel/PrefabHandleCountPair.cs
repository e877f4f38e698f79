/*
 * Gives a prefab handle and count pair a concrete, non-generic type marked Serializable.
 */
using System;
using UnityEngine;

namespace Valrarel
{
    [Serializable]
	public class PrefabHandleCountPair : Pair<Handle.PrefabHandle, int>
	{
	}
}
