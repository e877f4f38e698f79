/*
 * ScriptableObject type with no members of its own.
 */
using UnityEngine;

namespace Valrarel.Handle
{
	public class ScriptHandleAsset : ScriptableObject 
	{
	}
}
