/*
 * Helpers, mostly extension methods, for procedural narrative events: save records in the profile
 * database keyed by the event's handle GUID, activation of new event instances from a prefab
 * handle, and condition checks used by the events' state machines. Each HFSM state overload
 * forwards to the same check on the state's pProceduralEvent. Every single check computes a bool,
 * builds a short description of the values compared and passes both to Log, which prints a colored
 * line only when the static data container's pShowLog is set.
 */
using System.Text;
using System.Collections.Generic;
using Valrarel.DB;
using Valrarel.Handle;
using Valrarel.Utilities;
using Priterix.Castle;
using Priterix.King;
using Priterix.LevelGeneration;
using Priterix.Morta;
using Priterix.SollaDor;
using UnityEngine;

namespace Priterix.Utilities
{
    public static class ProceduralNarrativeUtility
    {
        #region Procedural Narrative Event Variation
        /// <summary>
        /// Returns 1 only when a save record for the event's GUID exists and has no field named
        /// "PNDataGUID"; a missing record or one carrying that field gives 0.
        /// </summary>
        public static int GetSpecialProceduralEventVariationCount(
            this ProceduralEventBase procedural_narrative)
        {
            SollaDorComponent sollaDor = SollaDorComponent.sSingleton;

            Record proceduralNarrativeSaveRecordHandle =
                ProfileDataComponent.sSingleton.pDB.QueryByName(
                    procedural_narrative.pHandle.pGUID);

            if (proceduralNarrativeSaveRecordHandle != null)
            {
                if (proceduralNarrativeSaveRecordHandle.pFields.Exists(
                    (Field field) =>
                    {
                        return field.pName == "PNDataGUID";
                    }))
                {
                    return 0;
                }

                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Looks up the record by GUID and creates it only if absent, so repeated calls for one
        /// GUID keep reusing the same record.
        /// </summary>
        public static Record QueryOrCreateProceduralNarrativeSaveRecord(
            string procedural_narrative_guid)
        {
            Record proceduralNarrativeSaveRecordHandle =
                ProfileDataComponent.sSingleton.pDB.QueryByName(
                    procedural_narrative_guid);

            if (proceduralNarrativeSaveRecordHandle == null)
            {
                proceduralNarrativeSaveRecordHandle =
                    CreateProceduralNarrativeSaveRecord(
                        procedural_narrative_guid);
            }

            return proceduralNarrativeSaveRecordHandle;
        }

        /// <summary>
        /// Adds a record named by the GUID and gives it a "Tag" field set to "NarrativeSaveTag";
        /// the result is whatever the chained AddField returns.
        /// </summary>
        public static Record CreateProceduralNarrativeSaveRecord(
            string procedural_narrative_guid)
        {
            Record proceduralNarrativeSaveRecordHandle =
                ProfileDataComponent.sSingleton.pDB.AddRecord(
                    procedural_narrative_guid).
                AddField(
                    new Field("Tag").
                    SetString("NarrativeSaveTag"));

            return proceduralNarrativeSaveRecordHandle;
        }

        /// <summary>
        /// Uses the event's handle GUID as the record name, so it shares records with the string
        /// overload and with the queries above.
        /// </summary>
        public static Record CreateProceduralNarrativeSaveRecord(
            this ProceduralEventBase procedural_event)
        {
            Record proceduralNarrativeSaveRecordHandle =
                CreateProceduralNarrativeSaveRecord(
                    procedural_event.pHandle.pGUID);

            return proceduralNarrativeSaveRecordHandle;
        }
        #endregion

        public static Record QueryData(string data_guid)
        {
            Record data =
                ProfileDataComponent.sSingleton.pDB.QueryByName(data_guid);

            return data;
        }

        #region Notify
        /// <summary>
        /// Acquires a new instance from the handle, calls Created on its T component and registers
        /// it with SollaDor as active. The prefab must carry a T component, since the result of
        /// GetComponent is used without a check.
        /// </summary>
        public static T Activate<T>(PrefabHandle handle)
            where T : ProceduralEventBase
        {
            GameObject instance = handle.AcquireInstance(false);

            T proceduralEvent = instance.GetComponent<T>();
            proceduralEvent.Created();

            SollaDorComponent.sSingleton.AddActiveProceduralNarrative(
                proceduralEvent);

            return proceduralEvent;
        }

        /// <summary>
        /// The given event acts only as a template: a fresh instance is created from its handle and
        /// returned, while the passed object itself is not registered.
        /// </summary>
        public static ProceduralEventBase Activate(
            this ProceduralEventBase inactive_procedural_narrative)
        {
            return Activate<ProceduralEventBase>(
                inactive_procedural_narrative.pHandle);
        }
        #endregion

        #region Conditional
        public static bool CheckParallelCount(
            this HFSMProceduralEventStateBase procedural_event_state,
            int max_count, string action_name)
        {
            return CheckParallelCount(
                procedural_event_state.pProceduralEvent, max_count,
                action_name);
        }

        /// <summary>
        /// Counts the active narratives sharing this event's GUID and passes while that count is at
        /// most max_others_count. With max 1 and two active instances the log reads "ParallelCount
        /// ( 2 &gt; 1 )" and the result is false.
        /// </summary>
        public static bool CheckParallelCount(
            this ProceduralEventBase procedural_narrative,
            int max_others_count, string action_name)
        {
            List<ProceduralEventBase> parallelNarratives =
                SollaDorComponent.sSingleton.GetActiveNarratives(
                    procedural_narrative.pHandle.pGUID);

            bool result = parallelNarratives.Count <= max_others_count;

            StringBuilder log = new StringBuilder();
            log.Append("ParallelCount ( ");
            log.Append(parallelNarratives.Count);
            log.Append(result ? " <= " : " > ");
            log.Append(max_others_count);
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckDataNotExists(
            this HFSMProceduralEventStateBase procedural_event_state,
            string action_name)
        {
            return CheckDataNotExists(
                procedural_event_state.pProceduralEvent, action_name);
        }

        /// <summary>
        /// Passes only when the profile database has no record named by this event's GUID, so it
        /// turns false as soon as a save record has been created for it.
        /// </summary>
        public static bool CheckDataNotExists(
            this ProceduralEventBase procedural_narrative, string action_name)
        {
            bool result =
                ProfileDataComponent.sSingleton.pDB.QueryByName(
                    procedural_narrative.pHandle.pGUID) == null;

            StringBuilder log = new StringBuilder();
            log.Append("DataNotExists ( ");
            log.Append(procedural_narrative.pHandle.pGUID);
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckAdditionalRoom(
            this HFSMProceduralEventStateBase procedural_event_state,
            LevelDesignParameters level_design_parameters,
            int required_additional_rooms_count,
            out int available_additional_room_count, string action_name)
        {
            return CheckAdditionalRoom(
                procedural_event_state.pProceduralEvent,
                level_design_parameters,
                required_additional_rooms_count,
                out available_additional_room_count, action_name);
        }

        /// <summary>
        /// The available count is the supported count capped at the requirement, so the check
        /// passes exactly when the level supports at least the required number. Supported 5,
        /// required 3 gives 3 and true; supported 2, required 3 gives 2 and false, and the out
        /// value reports the 2.
        /// </summary>
        public static bool CheckAdditionalRoom(
            this ProceduralEventBase procedural_narrative,
            LevelDesignParameters level_design_parameters,
            int required_additional_rooms_count,
            out int available_additional_room_count, string action_name)
        {
            StringBuilder log = new StringBuilder();
            log.Append("AdditionalRoom ( ");

            available_additional_room_count =
                Mathf.Min(
                    level_design_parameters.pProceduralParameters.
                    pSupportedAdditionalRoomCount,
                    required_additional_rooms_count);

            log.Append("Required:");
            log.Append(required_additional_rooms_count);
            log.Append(" Available:");
            log.Append(available_additional_room_count);
            bool result =
                available_additional_room_count >= required_additional_rooms_count;

            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckLevelLabel(
            this HFSMProceduralEventStateBase procedural_event_state,
            LevelDesignParameters level_design_parameters,
            LevelLabelEnum label, string action_name)
        {
            return CheckLevelLabel(
                procedural_event_state.pProceduralEvent,
                level_design_parameters, label, action_name);
        }

        public static bool CheckLevelLabel(
            this ProceduralEventBase procedural_narrative,
            LevelDesignParameters level_design_parameters,
            LevelLabelEnum label, string action_name)
        {
            bool result =
                level_design_parameters.CheckLabel(label);

            StringBuilder log = new StringBuilder();
            log.Append("Label ( ");
            log.Append(label);
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckLevelLabels(
            this HFSMProceduralEventStateBase procedural_event_state,
            LevelDesignParameters level_design_parameters,
            List<LevelLabelEnum> labels, string action_name)
        {
            return CheckLevelLabels(
                procedural_event_state.pProceduralEvent,
                level_design_parameters, labels, action_name);
        }

        /// <summary>
        /// Every label must pass; the loop stops at the first failing label, so later labels are
        /// neither checked nor logged. An empty list returns true.
        /// </summary>
        public static bool CheckLevelLabels(
            this ProceduralEventBase procedural_narrative,
            LevelDesignParameters level_design_parameters,
            List<LevelLabelEnum> labels, string action_name)
        {
            for (int index = 0;
                index < labels.Count;
                ++index)
            {
                bool isLabelValid =
                    CheckLevelLabel(
                        procedural_narrative,
                        level_design_parameters, labels[index], action_name);

                if (!isLabelValid)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool CheckHomeNotBusy(
            this HFSMProceduralEventStateBase procedural_event_state,
            string action_name)
        {
            return CheckHomeNotBusy(
                procedural_event_state.pProceduralEvent, action_name);
        }

        /// <summary>
        /// The log shows the GUID held as responsible for the busy home, which helps explain a
        /// failed check.
        /// </summary>
        public static bool CheckHomeNotBusy(
            this ProceduralEventBase procedural_narrative, string action_name)
        {
            bool result = !ProfileDataComponent.sSingleton.pIsHomeBusy;

            StringBuilder log = new StringBuilder();
            log.Append("HomeNotBusy ( ");
            log.Append(ProfileDataComponent.sSingleton.pHomeBusyResponsibleGUID);
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckLevelNotBusy(
            this HFSMProceduralEventStateBase procedural_event_state,
            string action_name)
        {
            return CheckLevelNotBusy(
                procedural_event_state.pProceduralEvent, action_name);
        }

        public static bool CheckLevelNotBusy(
            this ProceduralEventBase procedural_narrative, string action_name)
        {
            // Same shape as the home check, using the level busy flag and its responsible GUID.
            bool result = !ProfileDataComponent.sSingleton.pIsLevelBusy;

            StringBuilder log = new StringBuilder();
            log.Append("LevelNotBusy ( ");
            log.Append(ProfileDataComponent.sSingleton.pLevelBusyResponsibleGUID);
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckChance(
            this HFSMProceduralEventStateBase procedural_event_state,
            float chance, string action_name)
        {
            return CheckChance(
                procedural_event_state.pProceduralEvent, chance, action_name);
        }

        /// <summary>
        /// Draws a value in [0, 1] and passes when it is at most chance, so a chance of 1 or more
        /// always passes. With chance 0.3, a draw of 0.25 logs "Chance ( 0.25 &lt;= 0.3 )" and
        /// returns true.
        /// </summary>
        public static bool CheckChance(
            this ProceduralEventBase procedural_narrative,
            float chance, string action_name)
        {
            float randValue = Random.Range(0f, 1f);
            bool result = randValue <= chance;

            StringBuilder log = new StringBuilder();
            log.Append("Chance ( ");
            log.Append(randValue);
            log.Append(result ? " <= " : " > ");
            log.Append(chance);
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        public static bool CheckChapter(
            this HFSMProceduralEventStateBase procedural_event_state,
            LevelDesignParameters level_design_parameters,
            List<MortaPlacesEnum> valid_chapters, string action_name)
        {
            return CheckChapter(
                procedural_event_state.pProceduralEvent, level_design_parameters,
                valid_chapters, action_name);
        }

        public static bool CheckChapter(
            this ProceduralEventBase procedural_narrative,
            LevelDesignParameters level_design_parameters,
            List<MortaPlacesEnum> valid_chapters, string action_name)
        {
            // The current chapter is the place of the level's floor data; the check passes when
            // that place is in valid_chapters, and an empty list always fails.
            MortaPlacesEnum currentChapter =
                level_design_parameters.pFloorData.pPlace;

            bool result = valid_chapters.Contains(currentChapter);

            StringBuilder log = new StringBuilder();
            log.Append("Chapter ( ");
            log.Append(currentChapter);
            log.Append(result ? " is in " : " isn't in ");
            log.Append(
                LogUtility.GetLogReport<MortaPlacesEnum>(valid_chapters));
            log.Append(" )");
            Log(procedural_narrative, action_name, result, log.ToString());

            return result;
        }

        /// <summary>
        /// Prints "[action] name : text" with the event's object name colored green for a pass and
        /// red for a failure; with pShowLog off no string is built.
        /// </summary>
        private static void Log(
            ProceduralEventBase procedural_narrative, string action_name,
            bool result, string log_text)
        {
            if (ProceduralEventStaticDataContainer.sSingleton.pShowLog)
            {
                string resultColor = result ? "green" : "red";

                StringBuilder log = new StringBuilder();
                log.Append("[");
                log.Append(action_name);
                log.Append("] ");
                log.AppendWithColor(
                    procedural_narrative.name, resultColor);
                log.Append(" : ");
                log.Append(log_text);

                Debug.Log(log.ToString());
            }
        }
        #endregion
    }
}
