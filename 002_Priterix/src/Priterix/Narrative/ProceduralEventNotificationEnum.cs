using Priterix.CameraManager;

namespace Priterix.Narrative {
	public enum ProceduralEventNotificationEnum {
		/// <summary>
		/// 집에 들어가고, 초기화 페이즈에 왔을 때, 집에 대한 정보를 넘겨줌.
		/// </summary>
		ENTERING_HOME_INITIAL_STATE = 24,
		/// <summary>
		/// 집 앳 디펜던시 셋업 끝, 집 매네저는 있지만 삭제 될수 있음(컴포넌트는 있음).
		/// </summary>
		BEFORE_LOADING_HOME = 8,
		/// <summary>
		/// 집 메인 화면이 등장했을 때
		/// </summary>
		HOME_MORNING_STARTED = 0,
		/// <summary>
		/// 집의 day pass 변경이 되기 전
		/// </summary>
		BEFORE_HOME_DAY_PASS_SET_STATE = 13,
		/// <summary>
		/// 은 이벤트 러너 캡슐 Init
		/// </summary>
		BEFORE_HOME_START_SCREEN_STATE_SET = 22,
		LEAVING_HOME = 2,
		BEFORE_LOADING_SCENE = 14,
		/// <summary>
		/// 이전에 한 선택에 따라 서로 다른 레벨 디자인 파라매터를 넘겨 줄 수 있음.
		/// </summary>
		CREATING_MATRIX = 1,
		LEVEL_FINISHED = 9,
		PLAYER_DIED = 12,
		/// <summary>
		/// 레벨 로딩 전까지의 과정 다 끝
		/// </summary>
		UNLOADING_LEVEL = 16,
		BEFORE_STARTING_PLACE_LEVELS = 11,
		PLACE_LEVELS_FINISHED = 10,
		SESSION_END_BUTTON_CLICKED = 23,
		DELIVER_MESSAGE = 3,

		LOADING_HOME_ENTITIES = 4,
		ENTERING_MORTA_MENU = 5,
		SHOWING_NEXT_MORTA_MENU_PLACES = 6,
		SHOWING_CHARACTER_SELECT_MENU = 7,
		/// <summary>
		/// 각종 퀘스트, Obejtive 요청. 이벤트 러너 캡슐에서 현재 활성중인 목록을 이벤트 리스너 캡슐에 넘겨줌.
		/// </summary>
		GETTING_ACTIVE_OBJECTIVES = 15,
		/// <summary>
		/// 각종 퀘스트, event based condition에 따른 텍스트 팩키지 요청. 이벤트 러너 캡슐에서 현재 활성중인 목록을 이벤트 리스너 캡슐에 넘겨줌. 목록에 대한 단위 : 메모리 & 타이틀
		/// </summary>
		GETTING_MENTAL_TEXT_PACKAGE = 25,
		DORMANT_BEFORE_LOADING_SCENE = 17,
		DORMANT_CREATING_MATRIX = 18,
		DORMANT_BEFORE_STARTING_PLACE_LEVELS = 19,
		DORMANT_BEFORE_LOADING_HOME = 20,
		DORMANT_LEAVING_HOME = 21,
	}
}
