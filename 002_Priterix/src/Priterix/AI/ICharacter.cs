/*
 * Marks a component that stands for a character in the level: a player, an enemy or an escortee.
 */
namespace Priterix.AI
{
	public interface ICharacter
	{
	}
}
