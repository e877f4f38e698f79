/*
 * Family member identifiers, mood states and home floors; the mood states reuse the animation mood
 * numbers.
 */
namespace Priterix.Family {
	public enum FamilyMemberEnum {
		John = 0x00,
		Linda,
		Lucy,
		Mark,
		Kevin,
		Joey,
		Mary,
		Ben,
		Margaret
	}
	public enum FamilyMoodStateEnum {
		Sad = (int)AnimationMoodEnum.Sad,
		Normal = (int)AnimationMoodEnum.Normal,
		Happy = (int)AnimationMoodEnum.Happy,
		/// <summary>
		/// VeryHappy has no animation counterpart: Happy's 100 plus 100 gives 200, which is outside
		/// AnimationMoodEnum's range of -100 to 100.
		/// </summary>
		VeryHappy = (int)AnimationMoodEnum.Happy + 100,
	}
	public enum AnimationMoodEnum {
		Normal = 0,
		Happy = 100,
		Sad = -100
	}
	public enum HomeIdleFloorEnum {
		House = 0, Den = 1
	}
}
