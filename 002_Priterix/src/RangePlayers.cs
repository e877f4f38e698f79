/*
 * The ranged characters whose primary attack states (RangePlayer*State) are shared: the generated
 * HFSMs set each state's PlayerType to pick the character's animations.
 */
public enum RangePlayers
{
	Linda,
	Lucy,
}
