namespace Priterix.Effect {
	public enum StatusEffectAddMode {
		RenewTime = 0x01,	// 기존 효과 지우고 새 것 추가.(기존 효과의 남은 시간만큼 더하지 않음, Duration 대체)
		ExtendTime = 0x02,	// 기존 효과에서 남은 시간에 새로 생긴 효과의 남은 시간을 합함. 해당 상태를 추가한 객체는 같은 상태에 대해 ExtendTime 효과 하나만 가질 수 있다. 예를 들어, 칼을 때린 후 내가 플레이어를 밀어냈다고 했을 때, 이 때 칼을 가격하여 생기는 Push는 ExtendTime 이고, 내가 플레이어를 밀어내는 Push는 ExtendTime 일 이유가 없다. 같은 상태의 효과가 해제되지 않도록 하고 싶을 때 사용하지만, 멈춤이 장기간 지속하지 않도록 하기 위하여 왠만하면 사용하지 않는 것을 권후
		Ignore = 0x03,		// 무시
	}
	public enum EffectEnum {
		Damage,			// 범용적 객체의 공격
		Push,			// 밀림
		ModifyStat,		// 스탯 수정
		Halt,			// 일정 시간 동안 정지
		Slow,			// 일정 시간 동안 줄어든 속도
		Poison,			// 독 표식(semi-periodic damage)
		Status			// 상태에 대한 변화.(예를 들어, 일정 시간 동안 공격 사거리만 증가되는 상태 )
	}
}
