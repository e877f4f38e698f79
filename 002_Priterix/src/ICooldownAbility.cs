/*
 * An HFSM ability state with a cooldown: CooldownCondition lets the transition into it through only
 * once the cooldown is over.
 */
public interface ICooldownAbility
{
	bool CheckAbilityCooldownIsReady();
}
