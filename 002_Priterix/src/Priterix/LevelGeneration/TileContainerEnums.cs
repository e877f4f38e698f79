namespace Priterix.LevelGeneration {
	public enum TilePhysicEnum {
		Ground, Wall,
		NotSetYet,
	}
	public enum TileContainerGeneratorCapsuleStateEnum {
		NotSetYet, // 설정전 => 아직 타일 컨테이너 생성 안됨
		Set, // 설정 완료 => 타일 컨테이너 생성 완료
		NoOption, // 사용할 수 없는 캡슐
	}
	public enum TileContainerDataExpirationTimeEnum {
		Manual,
		TileContainersProxyCreationDone = 10,
		TileContainersCreationDone = 20,
		TileContainersDataLoadDone = 30,
		MatrixCreationDone = 40,
		FirstGet = 50,
	}
}
