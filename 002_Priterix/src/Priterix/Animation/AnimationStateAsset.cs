/*
 * Stores an Animator state name and its hash. The hash stays 0 until InitializeOnCreated runs.
 */
using UnityEngine;

namespace Priterix.Animation
{
	public class AnimationStateAsset : ScriptableObject
	{
		[SerializeField]
		string m_stateName;

		public int pStateNameHash { get; private set; }

		public void InitializeOnCreated()
		{
			pStateNameHash = Animator.StringToHash(m_stateName);
		}
	}
}
