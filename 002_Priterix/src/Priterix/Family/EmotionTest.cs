/*
 * Holds three emotion values per object, seeds them from the base values in Start, and re-applies
 * their effects after every clamped change. Only happiness has an effect so far. Through the
 * sibling HealthComponent it scales health, and changing any of the three emotions re-runs that
 * scaling.
 */
using UnityEngine;

namespace Priterix.Family
{
	public class EmotionTest : MonoBehaviour
	{

		public float baseCourage;
		public float baseHappiness;
		public float baseHope;

		public float courage;
		public float happiness;
		public float hope;


		private float hpModifier = 1;

		private float strentghModifier = 1;

		private float moveSpeedModifier = 1;


		public static float MaxCourage = 100;
		public static float MaxHappiness = 100;
		public static float MaxHope = 100;

		public static float MinCourage = -99;
		public static float MinHappiness = -99;
		public static float MinHope = -99;


		private void Start()
		{
			InitializeEmotions();
		}

		void InitializeEmotions()
		{
			courage = baseCourage;
			happiness = baseHappiness;
			hope = baseHope;

			ApplyEmotionModifiers();
		}

		void ApplyEmotionModifiers()
		{
			ApplyCourage();
			ApplyHappiness();
			ApplyHope();
		}

		void ApplyCourage()
		{


		}

		void ApplyHappiness()
		{
			// Happiness 50 gives a factor of 0.5 and -99 gives -0.99. The factor is passed to
			// ChangePointByFactor whenever any emotion changes, not only happiness.
			hpModifier = 0.01f * happiness;


			base.GetComponent<HealthComponent>().ChangePointByFactor(hpModifier);
		}

		void ApplyHope()
		{

		}

		public void ChangeCourage(float delta)
		{
			courage += delta;
			// Clamps to the range -99 to 100, so courage 90 with delta 30 ends at 100. The same
			// pattern is used for happiness and hope.
			courage = Mathf.Max(courage, MinCourage);
			courage = Mathf.Min(courage, MaxCourage);
			ApplyEmotionModifiers();
		}

		public void ChangeHappiness(float delta)
		{
			happiness += delta;
			happiness = Mathf.Max(happiness, MinHappiness);
			happiness = Mathf.Min(happiness, MaxHappiness);
			ApplyEmotionModifiers();
		}

		public void ChangeHope(float delta)
		{
			hope += delta;
			hope = Mathf.Max(hope, MinHope);
			hope = Mathf.Min(hope, MaxHope);
			ApplyEmotionModifiers();
		}

	}
}
