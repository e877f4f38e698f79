/*
 * Gives the Nohar boss its sound calls. Each public method plays one fixed FMOD event path through
 * the inherited pSoundEmitter. All nine calls pass the same first and last arguments, 0 and false,
 * and differ only in the path. No method reads or changes any state, so they can be called in any
 * order and any number of times.
 */
using UnityEngine;
using Valrarel.FMOD;

namespace Priterix.Enemy
{
public class NoharFMODEventHandler : EnemiesFMODEventHandler
{
	public void FMODEvent_Stun()
	{		
		// The event path is a plain string, so the compiler cannot check it against the FMOD
		// banks. A renamed event must be changed here by hand.
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Stun",
                            false);
	}

	public void FMODEvent_PreStun()
	{		
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar PreStun",
                            false);
	}

	public void FMODEvent_PreRay()
	{		
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar PreRay",
                            false);
	}
	
	public void FMODEvent_RayToNormal()
	{		
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Ray To Normal",
                            false);
	}
	
	public void FMODEvent_Attack()
	{		
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Attack",
                            false);
	}
	
	public void FMODEvent_Death()
	{		
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Death",
                            false);
	}	
	
	public void FMODEvent_NoharRangeVocal()
	{
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Range Vocal",
                            false);		
	}
	
	public void FMODEvent_NoharShootable()
	{
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Shootable",
                            false);		
	}
	
	public void FMODEvent_NoharParticles()
	{
		pSoundEmitter.Play(0,
                            "event:/Characters/Enemies/Boss/Nohar/Nohar Particles",
                            false);		
	}
}
}
