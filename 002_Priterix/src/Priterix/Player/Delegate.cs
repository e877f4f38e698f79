/*
 * Hook signature called with an effect and its receiver.
 */
namespace Priterix.Player {
	public delegate void PrePlayerEffectApply( Effect.IEffect effect, Effect.EffectReceiver effect_receiver );
}
