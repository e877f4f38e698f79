/*
 * The four fixed directions an HFSM state can be set to move in (EnemyDirectionalMoveState maps
 * each to a unit vector).
 */
public enum Direction
{
	up,
	down,
	left,
	right,
}
