/*
 * Transition condition that passes while the source state reports it can be cancelled. The source
 * state must implement ICancelableState, because Initialize casts it directly.
 */
using UnityEngine;
using Priterix.Player;
using ZenraRen;

public class CancelCondition : ICondition
{
	private PlayerBase m_player;
    ICancelableState source;

    public void Initialize(Transform game_object_transform, State source_state, State target_state)
    {
        m_player = game_object_transform.GetComponent<PlayerBase>();
        source = (ICancelableState)source_state;
    }


    public bool CheckCondition(int event_code, object sender, params object[] event_parameters)
    {
        return source.CheckCanCancel();
    }
}
