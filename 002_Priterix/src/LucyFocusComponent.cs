/*
 * Forwards each focus parameter change to every orb animator as an energy fraction; the HUD effect
 * hooks do nothing.
 */
using UnityEngine;
using Priterix;

public class LucyFocusComponent : FocusComponent
{
	[SerializeField]
	OrbAnimatorManager[] orbs;

    public override void Initialize()
    {
        base.Initialize();
		OnParametersChanged += OnFocusChanged;

	}

	void OnFocusChanged()
    {
		for (int i = 0; i < orbs.Length; i++)
		{
			// For example, 30 energy against a max energy stat of 60 sends 0.5 to each orb.
			orbs[i].updateOrbAnimation(m_energyPoint / maxEnergyStat.GetValue());
		}
	}

	public override void HideHUDEffect()
	{
	}

	public override void PlayHUDEffect()
	{
	}
}
