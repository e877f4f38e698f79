using UnityEngine;

namespace Priterix.Hazard {
	public enum SandHoleHazardBehaviorStates {
		Idle, Triggered, Start, End
	}
	/// <summary>
	/// 가시 함정은 Idle 상태를 플래이어가 밟으면 Triggered 상태가되고 대기 상태인 애니메이션을 실행시키며, 3초 후에 Attack 상태로 전환되며 공격판정을 켜주고 이펙트 실행
	/// 이후 특정 애니메이션의 마지막 프레임에 도달하면 다시 idle 상태로 돌아옴.
	/// </summary>
	public enum SpikeStateEnum {
		No_Action, // 가시 나오지 않은 상태.
		Triggered, // "공격 전" 단계 시 사용할 애니메이션의 지속시간.
		Attack,    // 공격시의 단계
	}
}
