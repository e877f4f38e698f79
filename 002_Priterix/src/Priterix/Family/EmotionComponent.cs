/*
 * Empty behaviour that EntityEmotionComponent looks up on each spawned emotion instance.
 */
using UnityEngine;

namespace Priterix.Family
{
	public class EmotionComponent : MonoBehaviour
	{

	}
}
