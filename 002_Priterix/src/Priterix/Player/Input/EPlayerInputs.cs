/*
 * Indices of a player's ability data packages (PlayerInputControllerManager.GetAbilityDataPackage)
 * that the ability states reset when used: the secondary attack is the Secondary type's package,
 * Linda's rain of arrows is package 3 (Linda.rainOfArrowIsLocked).
 */
namespace Priterix.Player.Input
{
	public enum EPlayerInputs
	{
		SECONDARY = PlayerAbilityTypeEnum.Secondary,
		ROA = 3,
	}
}
