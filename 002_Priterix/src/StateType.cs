/*
 * Thread (parallel) indices a generated HFSM passes to State.AddChild: SEQUENCIAL is the first and
 * only thread of a state that is not parallel.
 */
public static class StateType
{
	public const int SEQUENCIAL = 0;
}
