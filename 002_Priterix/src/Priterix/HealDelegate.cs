// Raised by a HealthComponent when it is healed, with the health points actually restored.
namespace Priterix
{
	public delegate void HealDelegate(HealthComponent health_component, float healed_amount);
}
