namespace Priterix.Home {
	public enum ManorPartEnum {
		House,
		Den,
	}
	public enum DayPassSequenceStateEnum {
		/// <summary>
		///  텔레포트 포졸으로 홈에 입장
		/// </summary>
		None = -0x01,
		EnteringHome = 0x00,
		DayToNight = 0x01,
		/// <summary>
		/// 타이틀에서 시작
		/// </summary>
		NightToDay = 0x03,
		Morning = 0x04,
	}
	/// <summary>
	/// 시작 화면 state
	/// </summary>
	public enum StartScreenStateEnum {
		Start, // 텔레포트 포졸로 돌아옴
		WaitForInput, // 시작화면, ap버튼 대기 상태
		GoingToHome, // ap버튼으로 홈에 들어감.
		Morning,
	}
}
