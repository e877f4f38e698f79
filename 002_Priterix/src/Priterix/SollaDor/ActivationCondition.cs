/*
 * A serializable set of checks that decides whether a procedural event may activate. Check
 * succeeds only when called at the configured check time and every enabled check passes. The
 * checks run in a fixed order and stop at the first failure, so later ones, such as the chance
 * roll, only run when earlier ones have passed. Each check goes to ProceduralNarrativeUtility with
 * the "ActivationCheck" tag. The checks that need level design parameters log an error and fail
 * when none are given.
 */
using System;
using UnityEngine;
using Valrarel.Data;
using Priterix.Morta;
using Priterix.LevelGeneration;
using Priterix.Utilities;

namespace Priterix.SollaDor
{
	[Serializable]
	public class ActivationCondition
	{
		/// <summary>
		/// With the default invalid time, Check can only pass when it is called with that same
		/// invalid value.
		/// </summary>
		[SerializeField] private ActivationCheckTime check_time_ = ActivationCheckTime.InvalidActivationCheckTime;
		//check_parallel_count
		[SerializeField] private bool check_parallel_count_ = false;
		[SerializeField] private int max_parallel_count_ = 0;
		//check_data_not_exists
		[SerializeField] private bool check_data_not_exists_ = false;
		//check_level_labels
		[SerializeField] private System.Collections.Generic.List<LevelLabelEnum> required_level_labels_ = null;
		//check_additional_rooms_count
		[SerializeField] private bool check_additional_rooms_count_ = false;
		[SerializeField] private int required_additional_rooms_count_ = 0;
		//check_home_not_busy
		[SerializeField] private bool check_home_not_busy_ = false;
		//check_level_not_busy
		[SerializeField] private bool check_level_not_busy_ = false;
		//chekc_chance
		[SerializeField] private bool check_chance_ = false;
		[SerializeField] private StatNodeReference chance_ = null;
		//check_chapter
		[SerializeField] private bool check_chapter_ = false;
		[SerializeField] private System.Collections.Generic.List<MortaPlacesEnum> valid_chapters_ = null;

		public bool Check(ProceduralEventBase procedural_event, ActivationCheckTime current_time, LevelDesignParameters level_design_parameters)
		{
			// A call at any other time returns false, even when no check is enabled.
			if(current_time == check_time_)
			{
				if(check_parallel_count_)
				{
					if(!ProceduralNarrativeUtility.CheckParallelCount(procedural_event, max_parallel_count_, "ActivationCheck"))
					{
						return false;
					}
				}

				if(check_data_not_exists_)
				{
					if(!ProceduralNarrativeUtility.CheckDataNotExists(procedural_event, "ActivationCheck"))
					{
						return false;
					}
				}

				// This check has no enable flag: it runs whenever the list has entries, and an
				// empty list skips it.
				if(required_level_labels_.Count > 0)
				{
					// The parameters are null outside matrix creation, so these checks fail with a
					// logged error instead of throwing.
					if(level_design_parameters == null)
					{
						Debug.LogError("activation_check_narrativability_ can only be used in CreatingMatrix time.");
						return false;
					}
					if(!ProceduralNarrativeUtility.CheckLevelLabels(procedural_event, level_design_parameters, required_level_labels_, "ActivationCheck"))
					{
						return false;
					}
				}

				var max_additional_room_count = 0;
				if(check_additional_rooms_count_)
				{
					if(level_design_parameters == null)
					{
						Debug.LogError("activation_check_narrativability_ can only be used in CreatingMatrix time.");
						return false;
					}
					if(!ProceduralNarrativeUtility.CheckAdditionalRoom(procedural_event, level_design_parameters, required_additional_rooms_count_, out max_additional_room_count, "ActivationCheck"))
					{
						return false;
					}
				}


				if(check_home_not_busy_)
				{
					if(!ProceduralNarrativeUtility.CheckHomeNotBusy(procedural_event, "ActivationCheck"))
					{
						return false;
					}
				}

				if(check_level_not_busy_)
				{
					if(!ProceduralNarrativeUtility.CheckLevelNotBusy(procedural_event, "ActivationCheck"))
					{
						return false;
					}
				}

				if(check_chance_)
				{
					// chance_ is only read when check_chance_ is set, so it can stay unassigned
					// otherwise.
					if(!ProceduralNarrativeUtility.CheckChance(procedural_event, chance_.GetValue(), "ActivationCheck"))
					{
						return false;
					}
				}

				if(check_chapter_)
				{
					if(level_design_parameters == null)
					{
						Debug.LogError("activation_check_narrativability_ can only be used in CreatingMatrix time.");
						return false;
					}
					// Missing floor data fails with its own error before the chapter list is
					// consulted.
					if(level_design_parameters.pFloorData == null)
					{
						Debug.LogError("level floor_data_ is null.");
						return false;
					}
					if(!ProceduralNarrativeUtility.CheckChapter(procedural_event, level_design_parameters, valid_chapters_, "ActivationCheck"))
					{
						return false;
					}
				}

				// Reached only when every enabled check passed; with no checks enabled, matching
				// the time is enough.
				return true;
			}

			return false;
		}
	}
}
