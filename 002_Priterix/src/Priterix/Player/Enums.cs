using UnityEngine;

namespace Priterix.Player {
	/// <summary>
	/// 플레이어에 대한 정보 리스트
	/// </summary>
	public enum PlayerCharacterEnum {
		NO_ONE = -0x01, // 아직 정해지지 않은 상태 Home->MorTa.
		FATHER = 0x00,
		SON_01 = 0x01,
		SON_02 = 0x02,
		DAUGHTER_01 = 0x03,
		DAUGHTER_02 = 0x04,
		COUSIN = 0x05,
		ALL = 0x06,
	}
	public enum PlayerNumberEnum {
		P1,
		P2,
	};
	/// <summary>
	/// 캐릭터가 사용할 수 있는 기술 슬롯 enum
	/// </summary>
	public enum AbilityEnum {
		Ability0 = 0x00,
		Ability1, Ability2, Ability3,
		Ability4, Ability5,
	}
	/// <summary>
	/// AbilityEnum에 해당하는 각 기술의 종류
	/// </summary>
	public enum PlayerAbilityTypeEnum {
		Primary = (int) AbilityEnum.Ability0,
		Secondary = (int) AbilityEnum.Ability1,
		Ability = (int) AbilityEnum.Ability2,
		SoulSacrifice = (int) AbilityEnum.Ability3,
		Roll = (int) AbilityEnum.Ability4,
		// The number of ability types; the first packages (one per type before the roll, whose input starts no package)
		// are announced at start even when locked: the packages past them are the special forms' (4 and 5), which the form
		// announces when it starts (FatherAbilityParentState, Kevin, Lucy, Linda).
		Max,
		LockCount = Roll
	}
}
