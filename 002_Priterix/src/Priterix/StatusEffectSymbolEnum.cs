// The symbols a status effect puts on its owner's StatusEffectSymbolManager while it lasts.
namespace Priterix
{
	public enum StatusEffectSymbolEnum
	{
		JohnHeavensGrace = 0x01,
	}
}
