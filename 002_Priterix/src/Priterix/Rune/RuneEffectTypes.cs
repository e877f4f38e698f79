/*
 * The kinds of object a rune can hand to an attack in place of its own: the projectile it shoots
 * or the object its ability leaves behind.
 */
namespace Priterix.Rune
{
	public enum RuneEffectTypes
	{
		Shootable,
		ExplosionObject,
	}
}
