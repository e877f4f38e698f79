/*
 * Plays champion power sounds through the inherited sound emitter. Bursts use one-shot events.
 * Each looping sound is started with Play by its event path and later stopped with StopEvent by
 * that same path, so both methods must use identical strings. Some stop methods also play a
 * closing one-shot.
 */
namespace Priterix.Champion {
	using FMOD = Valrarel.FMOD;

	public class ChampionsFMODEventHandler : FMOD.FMODEventHandlerComponent {
		public void FMODEvent_IceShardPreBlast()
		{
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Ice Shard Pre Blast");
		}

		public void FMODEvent_IceShardBlast()
		{
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Ice Shard Blast");
		}

		public void FMODEvent_PoisonAreaStart()
		{
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Poison Area Start");
		}

		public void FMODEvent_PoisonAreaLoop()
		{
			pSoundEmitter.Play(0, "event:/Characters/Enemies/Champion/Poison Area Loop", false);
		}

		public void FMODEvent_PoisonAreaEnd()
		{
			// The loop is stopped by the exact path passed to Play in FMODEvent_PoisonAreaLoop,
			// and the end cue then plays as a separate one-shot.
			pSoundEmitter.StopEvent("event:/Characters/Enemies/Champion/Poison Area Loop");
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Poison Area End");
		}

		public void FMODEvent_LaserStart()
		{
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Laser Start");
		}

		public void FMODEvent_LaserLoop()
		{
			pSoundEmitter.Play(0, "event:/Characters/Enemies/Champion/Laser Loop", false);
		}

		public void FMODEvent_LaserStop()
		{
			// This stops the loop started in FMODEvent_LaserLoop, then plays a one-shot.
			pSoundEmitter.StopEvent("event:/Characters/Enemies/Champion/Laser Loop");
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Laser Start");
		}

		public void FMODEvent_ElectrifiedStartLoop()
		{
			pSoundEmitter.Play(0, "event:/Characters/Enemies/Champion/Electrified Spark Start Loop", false);
		}

		public void FMODEvent_ElectrifiedStop()
		{
			// Only stops the electrified loop; the blast cue comes separately from
			// FMODEvent_ElectrifiedBlast.
			pSoundEmitter.StopEvent("event:/Characters/Enemies/Champion/Electrified Spark Start Loop");
		}

		public void FMODEvent_ElectrifiedBlast()
		{
			pSoundEmitter.PlayOneShot("event:/Characters/Enemies/Champion/Electrified Spark Blast");
		}
	}
}
