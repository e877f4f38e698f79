/*
 * Prepares a sequence whose animation lives on this object's own Animator. On start it moves the
 * sequence's entities under this object and shows them, sets each entity Animator to the
 * configured enabled flag, and restarts this Animator. An entity's Animator is switched back on
 * when that entity raises its first-release event. The three public sound methods each play an
 * FMOD event on emitter slot 0, 1 or 2.
 */
using Priterix.Home;
using Priterix.CameraManager;
using System.Collections.Generic;
using Valrarel.Handle;
using Valrarel.FMOD;
using Valrarel;
using UnityEngine;
namespace Priterix.Narrative
{
	[RequireComponent(typeof(SequenceComponent))]
	[RequireComponent(typeof(Animator))]
    public class AnimationSequenceComponent : MonoBehaviour
    {
		[SerializeField]
		private ValrarelSoundEmitter sound_emitter_;
        [SerializeField]
        private CameraHandle camera_handle_;
        [SerializeField]
        private bool entities_animator_enabled_;
        
        private void StartSequenceAnimation(List<EntityComponent> entities)
        {
            for (int en_idx = 0; en_idx < entities.Count; ++en_idx)
            {
                EntityComponent entity = entities[en_idx];
                Animator e_animator =  entity.GetAnimator();
                if (e_animator != null)
                {
                    e_animator.enabled = entities_animator_enabled_;
                    // Only entities that have an Animator subscribe, because the handler turns one
                    // back on.
                    entity.OnFirstRelease += Entity_OnFirstRelease;
                }
                entity.transform.SetParent(transform);
                entity.SetVisibility(true, true, false);
            }
            
            Animator animator = GetComponent<Animator>();
            animator.enabled = true;
            animator.Rebind();
        }
        private void Entity_OnFirstRelease(EntityComponent entity_component, SequenceComponent sequence)
        {
            Animator animator = entity_component.GetComponent<Animator>();
            animator.enabled = true;            
        }
        public void StartAnimation(object sender, object parameter)
        {
            StartSequenceAnimation((parameter as SequenceStartParameter).pEntities);
        }
		public void StartSoundEventOnEmiter0(FMODAsset fmod_asset)
		{
			sound_emitter_.Play(0, fmod_asset.path, false, null);
		}
		public void StartSoundEventOnEmiter1(FMODAsset fmod_asset)
		{
			sound_emitter_.Play(1, fmod_asset.path, false, null);
		}
		public void StartSoundEventOnEmiter2(FMODAsset fmod_asset)
		{
			sound_emitter_.Play(2, fmod_asset.path, false, null);
		}
    }
}
