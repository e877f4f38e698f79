/*
 * An HFSM state that may be left early (an attack or a roll): CancelCondition and
 * CancelDisableCondition ask it whether it can be canceled now.
 */
public interface ICancelableState
{
	bool CheckCanCancel();
}
