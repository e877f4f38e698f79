/*
 * The negation of KevinIsInVanishCondition: true while the Kevin player's GetKevinState flag is
 * clear. Initialize must run before CheckCondition, which casts the cached PlayerBase to Kevin.
 */
using UnityEngine;
using ZenraRen;
using Priterix.Player;

public class KevinIsNotInVanishCondition : ICondition {

	PlayerBase m_player = null;


	#region Constructors/Destructors

	public KevinIsNotInVanishCondition ():base()
	{
	}

	#endregion

	#region ICondition

	public bool CheckCondition (int event_code, object sender, params object[] event_parameters)	{
		return !((Kevin)m_player).GetKevinState();
	}
	
	public void Initialize (UnityEngine.Transform game_object_transform, State source_state, State target_state)
	{
        m_player = game_object_transform.GetComponent<PlayerBase>();
	}

	#endregion
}
