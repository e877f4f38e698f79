/*
 * Named input cooldowns: a cooldown runs until its end time on its own clock, so one button press
 * isn't taken twice (e.g. the press that closes a menu by the menu under it). The UI cooldowns run
 * on unscaled time, as the pause stops the game clock; pause and cancel share the "UICancel" cooldown.
 */
using System.Collections.Generic;

namespace Priterix.InputHandling
{
	public static class CooldownUtility
	{
		#region Constants
		private const float kUIButtonCooldownDuration = 0.2f;
		#endregion

		#region Fields
		private class Cooldown
		{
			public float end_time_;
			public TimeGetterDelegate time_getter_;
		}

		private static readonly Dictionary<string, Cooldown> cooldowns_ = new Dictionary<string, Cooldown>();
		#endregion

		#region Methods
		/// <summary>
		/// Starts (or restarts) the named cooldown until end_time, as read from the time getter
		/// </summary>
		public static void StartCooldown(string name, float end_time, TimeGetterDelegate time_getter)
		{
			cooldowns_[name] = new Cooldown { end_time_ = end_time, time_getter_ = time_getter };
		}

		/// <summary>
		/// True while the named cooldown runs; a finished cooldown is forgotten
		/// </summary>
		public static bool CoolingDown(string name)
		{
			Cooldown cooldown;
			if (!cooldowns_.TryGetValue(name, out cooldown))
			{
				return false;
			}

			if (cooldown.time_getter_() < cooldown.end_time_)
			{
				return true;
			}

			cooldowns_.Remove(name);
			return false;
		}

		/// <summary>
		/// Ends the named cooldown now
		/// </summary>
		public static void PurgeCooldown(string name)
		{
			cooldowns_.Remove(name);
		}

		public static void StartUIAcceptCooldown()
		{
			StartUICooldown("UIAccept");
		}

		public static void StartUICancelCooldown()
		{
			StartUICooldown("UICancel");
		}

		public static void StartUIPauseCooldown()
		{
			StartUICooldown("UICancel");
		}

		public static void StartUIIncDecCooldown()
		{
			StartUICooldown("UIIncreaseDecrease");
		}

		public static void StartUITabSwitchCooldown()
		{
			StartUICooldown("UITabSwitch");
		}

		private static void StartUICooldown(string name)
		{
			StartCooldown(name, Time.unscaledTime2 + kUIButtonCooldownDuration, () => { return Time.unscaledTime2; });
		}
		#endregion
	}
}
