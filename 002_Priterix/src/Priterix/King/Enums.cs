/*
 * Stat measurement scope (per run or per level) and the outcome of a run.
 */
namespace Priterix.King {
	public enum StatMeasureScopeEnum {
		Run,
		Level,
	}
	public enum GameRunFinishReasonEnum {
		Lose,
		Win,
	}
}
