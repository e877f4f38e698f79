using Valrarel;
using UnityEngine;
using Priterix.Player;
using Priterix.Stat;
using Priterix.Enemy;
using Priterix.AI;


namespace Priterix.Effect {
		/// <summary>
		/// 효과 처리자를 가져야할 속성
		/// </summary>
		public interface IEffectHandler {
				void HandleEffectStart( IEffect effect );
				void HandleEffectUpdate( IEffect effect );
				void HandleEffectEnd( IEffect effect );
				void EffectCanceled( IEffect effect );
		}

		/// <summary>
		/// 효과를 가져야할 속성
		/// 효과는 효과 속성과 효과 처리자가 있음.
		/// 	효과 속성	: 자체는 실행 개념은 없지만 감소(damage), 인위적 멈춤(Hatl) 과 같이 그 변화의 방법이 서로 다른 객체.
		/// 		각 효과마다 속성과 처리 방법이 다를 수 있으므로 IEffectHandler는 받을 효과에 대한 아폽터 IEffectHandler를 통해
		/// 		효과 처리자에게 효과를 넘긴다.
		/// </summary>
		public interface IEffect : IValrarelClonable<IEffect> {
				EffectEnum GetEffectType();
				float GetDuration();
				float GetStepTime();
				string GetShortDescription();
		}

		public interface IRollCanCancelEffect {
				bool CanRollCancelEffect();
		}
		public interface IShieldCanCancelEffect {
				bool CanShieldCancelEffect();
		}
}
