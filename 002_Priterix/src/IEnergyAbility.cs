/*
 * An HFSM ability state that costs energy: the resource conditions check the cost against the
 * player's energy before entering it, and the state spends it through UseEnergy.
 */
public interface IEnergyAbility
{
	float GetEnergyUseAmount();

	void UseEnergy();
}
