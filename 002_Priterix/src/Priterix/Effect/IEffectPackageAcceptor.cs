// Something that applies an effect package when it hits (a weapon, an area): a rune can swap its package and give the default one back.
namespace Priterix.Effect
{
	public interface IEffectPackageAcceptor
	{
		void SetEffectPackage(EffectAssetPackage effect_package);

		void ChangeToDefaultEffectPackage();
	}
}
