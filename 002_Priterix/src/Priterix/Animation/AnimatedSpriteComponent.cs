/*
 * Plays one randomly picked animation state when the object is taken from the pool. At animation
 * end it either swaps the object for a matching corpse sprite or returns it to the pool.
 * InitializeOnCreated must run before InitializeOnAcquired, because it caches the Animator and
 * hashes the state names that the play call uses.
 */
using UnityEngine;
using System.Collections.Generic;
using Priterix.Utilities;

using Valrarel.Pool;

namespace Priterix.Animation
{
	public class AnimatedSpriteComponent : MonoBehaviour
	{
		GameObject m_gameObject;

		Transform m_transform;

		Animator m_animator;

		/// <summary>
		/// Shared by the play and corpse steps, so sprite i goes with state i. With 3 states and 2
		/// sprites, index 2 gets no corpse and is released to the pool.
		/// </summary>
		int m_choosedIndex;

		[SerializeField]
		List<AnimationStateAsset> m_animationStates;
		[SerializeField]
		List<Sprite> m_corpseSprites;

		[SerializeField]
		private Material corpse_material_;

		public void InitializeOnCreated(System.Object sender, System.Object parameter)
		{
			// Cache gameobject
			m_gameObject = gameObject;

			// Cache components
			m_transform = GetComponent<Transform>();
			m_animator = GetComponent<Animator>();

			for (int i = 0; i < m_animationStates.Count; i++)
			{
				m_animationStates[i].InitializeOnCreated();
			}
		}

		public void InitializeOnAcquired(System.Object sender, System.Object parameter)
		{
			m_choosedIndex = Random.Range(0, m_animationStates.Count);
			m_animator.Play(m_animationStates[m_choosedIndex].pStateNameHash);
		}

		public void AnimationEnd()
		{
			// Use the same index for corpse
			if (m_choosedIndex < m_corpseSprites.Count)
			{
				PriterixUtility.SwapWithCorpse(m_gameObject, false, m_corpseSprites[m_choosedIndex], "UnderObjects", RenderOrderEnum.UNDER_GroundSplatHigh, m_transform.position, m_transform.rotation, corpse_material_);
			}
			else
			{
				ObjectPool.sSingleton.ReleaseInstance(m_gameObject, false);
			}
		}
	}
}
