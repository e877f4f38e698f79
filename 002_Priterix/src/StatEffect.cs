// One stat change of a home EffectPackage: while the package is active, its modifier is added to the stat.
using System;
using Valrarel.Data;

[Serializable]
public class StatEffect
{
	public StatAssetBase effect;
	public StatModifier modifier;
}
