/*
 * Marker component: an enabled instance makes its object a layout path node.
 */
using Valrarel;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class LayoutPath : MonoBehaviour
	{
	}
}
