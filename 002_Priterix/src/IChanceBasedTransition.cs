// A state whose outgoing ChanceCondition transitions pass with the chance it supplies (0 never, 1 always).
public interface IChanceBasedTransition
{
	float ChanceToDoTransition { get; }
}
