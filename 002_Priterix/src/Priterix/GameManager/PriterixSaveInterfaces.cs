namespace Priterix.GameManager {
	public enum SaveClearMode {
		/// <summary>
		/// 버전이 달라져서 세이브 파일 지울때 사용
		/// </summary>
		Delete,
		/// <summary>
		/// 아이템 초기화 & 각 아이템 totalCount 1개씩 복원
		/// </summary>
		ReplaceWithDefault
	}
	public enum PriterixSaveVersionActionEnum {
		ClearAll,
		UnequipItems,
	}
}
