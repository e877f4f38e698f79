/*
 * RuneSlotEnum helpers: the ability type a rune slot belongs to (slot 0: primary attack, 1:
 * secondary attack, 2: ability, 3: soul sacrifice), as the ability types are numbered.
 */
using Priterix.Player;

namespace Priterix.Rune
{
	public static class RuneSlotEnumExtensions
	{
		#region Methods
		public static PlayerAbilityTypeEnum ToAbilityType(this RuneSlotEnum slot)
		{
			return (PlayerAbilityTypeEnum)(int)slot;
		}
		#endregion
	}
}
