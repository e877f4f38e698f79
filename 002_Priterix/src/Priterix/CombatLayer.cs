// The physics layers a weapon, shot or explosion can hit; Layers.CombatLayerToInt turns one into its layer mask.
namespace Priterix
{
	public enum CombatLayer
	{
		Player,
		Enemy,
		OtherHitable,
		ObstacleHigh
	}
}
