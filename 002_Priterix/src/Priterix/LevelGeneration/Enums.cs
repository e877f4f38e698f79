namespace Priterix.LevelGeneration {
	public enum LevelDesignModeEnum {
		Procedural,  // 생성코드에 의한 레벨 생성
		Predesigned  // 사전 작업된 레벨 생성
	}
	public enum LevelLabelEnum {
		GamePlayEvent,		// 전투와 보상 등으로 이루어진 일종의 이벤트
		NarrativeEvent,		// 스토리와 관련된 이벤트 => FocusLevelScene은 해당 타입의 레벨에서만 사용 => 단, Macanism Code에서는 이와 무관한 MatrixPass가 있음.
		WaveBasedChallenge,	// 최상의 난이도.
		MinibossChallenge,	// 중간 보스와의 대결 레벨
		InvalidLevelLabel,
	}
}
