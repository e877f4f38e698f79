using UnityEngine;
using Valrarel;

namespace Priterix.Effect {
	/// <summary>
	/// 데미지를 줄 수 있는 개체가 가져야할 속성
	/// </summary>
	public interface IDamageOwner {
		/// <summary>
		/// 해당 개체의 타입 반환
		/// </summary>
		/// <returns></returns>
		DamageOwnerCategoryEnum GetOwnerType();

		/// <summary>
		/// 해당 개체의 상태ㅔ 대한 컴포넌트 반환
		/// </summary>
		/// <returns></returns>
		MonoBehaviour GetMainComponent();
	}
}
