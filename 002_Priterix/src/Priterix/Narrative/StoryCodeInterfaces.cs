using System;
using System.Collections.Generic;
using UnityEngine;
using Valrarel;
using Priterix.Morta;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Merovingian;
using Priterix.LevelGeneration.Parameters;
using Priterix.Home;

namespace Priterix.Narrative {
		/// <summary>
		/// 현재 돌고있는 화면(홈, 레벨 생성 화면 등)에서 노티 해야할 이벤트들.
		/// </summary>
		public interface IActiveNarrativeEventSupporter {
				/// <summary>
				/// 레벨 로딩전에 노티
				/// </summary>
				/// <param name="scene_package"></param>
				void NotifyBeforeLoadingScene( ScenePackage scene_package );
				/// <summary>
				/// 이전에 한 선택에 따라 서로 다른 레벨 디자인 파라매터를 넘겨 줄 수 있음.
				/// </summary>
				/// <param name="level_design_parameters"></param>
				/// <param name="scene_package"></param>
				/// <param name="level_designer"></param>
				void NotifyCreatingMatrix( LevelDesignParameters level_design_parameters, ScenePackage scene_package, LevelDesigner level_designer );
				void NotifyLevelFinished( ScenePackage scene_package );
				void NotifyPlayerDied();
				void NotifyUnloadingLevel( SceneExitModeEnum exit_mode );
				void NotifyBeforeStartingPlaceLevels( ScenePackage scene_package );
				void NotifyPlaceLevelsFinished( MortaPlacesEnum finished_place );
				void NotifySessionEndButtonClicked( MortaPlacesEnum place, GameRunFinishReasonEnum run_finish_reason );
				/// <summary>
				/// 모든 화면에서의 입력값을 전달함
				/// </summary>
				/// <param name="contents"></param>
				void NotifyDeliverMessage( object[] contents );

				// 홈 노티

				/// <summary>
				/// 집에 들어갔고
				/// </summary>
				void NotifyEnteringHomeInitialState();
				/// <summary>
				/// 집 셋업 시작
				/// </summary>
				void NotifyBeforeLoadingHome();
				/// <summary>
				/// 집에 메인화면 등장했을 때
				/// </summary>
				void NotifyHomeMorningStarted();
				void NotifyBeforeHomeDayPassStateSet( DayPassSequenceStateEnum state );
				void NotifyBeforeHomeStartScreenStateSet( StartScreenStateEnum state );
				void NotifyLeavingHome();

				// 몰타 노티

				void NotifyEnteringMortaMenu( ScenePackage scene_package );
				void NotifyLoadingHomeEntities( List<EntityEnum> entities );
				void NotifyShowingCharacterSelectMenu( List<Priterix.Player.PlayerCharacterEnum> players );
				void NotifyShowingNextMortaMenuPlaces( List<Pair<MortaPlacesEnum, Action>> places );

				/// <summary>
				/// 노티를 받으면 해당 목록에 active목록을 추가해주고
				/// 레벨에 들어갔는데 레벨에 대한 정보면 목록에 추가(아니면 중복), 다른 레벨이면 이전에 들어갔던 레벨에 대한 목록 삭제.
				/// 
				/// 해당 목록이 바뀔 때의 종류 : 레벨에 입장, 게임 시작(0 = 레벨), 마지막 레벨인데 일정 조건를 counting.
				/// 
				/// 오브젝티브 순서가 바뀔수 있으니 리스트로
				/// </summary>
				void NotifyGettingActiveObjectives( List<string> active_objectives );
				/// <summary>
				/// 해당 목록은 NotifyGettingActiveObjectives에 있는 이벤트의 영향을 받지 않음.
				/// 해당 noti 받을 때 컨테이너 기존 내용은 clear.
				/// </summary>
				void NotifyGettingMentalTextPackage( ActiveMentalTextPackageContainer package_container );
		}

		/// <summary>
		/// 레벨 셋업(=묘팅)이 완료 되지 않았으나, 노티해야할 이벤트들.
		/// </summary>
		public interface IDormantNarrativeEventSupporter {
				void DormantNotifyBeforeLoadingScene( Priterix.LevelGeneration.ScenePackage scene_package );
				void DormantNotifyCreatingMatrix( Priterix.LevelGeneration.LevelDesignParameters level_design_parameters, Priterix.LevelGeneration.ScenePackage scene_package, Priterix.LevelGeneration.LevelDesigner level_designer );
				void DormantNotifyBeforeStartingPlaceLevels( Priterix.LevelGeneration.ScenePackage scene_package );
				void DormantNotifyEnteringHomeInitialState();
				void DormantNotifyBeforeLoadingHome();
				void DormantNotifyLeavingHome();
		}

}
