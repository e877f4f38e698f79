namespace Priterix.DivineRelic {
	/// <summary>
	/// 펫 종류
	/// </summary>
	public enum PetType {
		Melee,        // 근거리
		Range,        // 원거리
		Stun          // 스턴
	}
}
