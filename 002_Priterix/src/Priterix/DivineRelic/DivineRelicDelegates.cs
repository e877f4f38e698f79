/*
 * Callback signatures that report a state change of a usable divine relic or a passive divine
 * relic.
 */
namespace Priterix.DivineRelic {
	public delegate void UsableDivineRelicStateChangeDelegate(global::Priterix.DivineRelic.UsableDivineRelicBase divine_relic);
	public delegate void PassiveDivineRelicStateChangeDelegate(global::Priterix.DivineRelic.PassiveDivineRelicBase divine_relic);
}
