/*
 * Places shrine prefabs during procedural level generation. In the dormant pass it activates
 * itself only when the parallel-count check with 0, the level-label check and a chance roll on
 * spawn_chance_ all pass. When the matrix is created, it checks the labels again, draws a count
 * and shuffles the prefab array. It then puts shrine i into a random tag matching
 * shrine_spawn_tag_, recording each used room so that no two shrines share one.
 */
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Copenhagen;
using Priterix.SollaDor;
using UnityEngine;
using System.Collections.Generic;
using System;
using Priterix.Utilities;
using ValrarelHandle = Valrarel.Handle;

public class ShrineProceduralEvent : ProceduralEventBase {
    [SerializeField]
    private Valrarel.Data.StatNodeReference spawn_chance_ = null;
    [SerializeField]
    private List<LevelLabelEnum> spawn_level_label_ = null;
    [SerializeField]
    private ValrarelHandle.PrefabHandle[] shrines_ = null;
    [SerializeField]
    private Valrarel.RangeValue spawn_count_ = null;
    [SerializeField]
    private TagPointAsset shrine_spawn_tag_ = null;

    public override string GetName() {
        return "Shrine";
    }

    public override void NotifyCreatingMatrix(LevelDesignParameters level_design_parameters,
        ScenePackage scene_package, LevelDesigner level_designer) {
        if (ProceduralNarrativeUtility.CheckLevelLabels(
            this, level_design_parameters, spawn_level_label_, "AppearingCheck")) {
            // This count indexes shrines_ directly, so the range must not exceed the array length,
            // or shrines_[i] throws.
            int shrine_count = spawn_count_.GetRandomInt();
            RandomizeShrines(shrines_);
            List<int> rooms_id = new List<int>();
            for (int i=0; i < shrine_count; i++) {
                Architect.PutPrefabInRandomTag(
                    level_design_parameters, LayoutChoosePriority.High,
                    node => {
                        // Accepts only nodes carrying the spawn tag whose tile container has not
                        // already received a shrine.
                        if (node.pTag == shrine_spawn_tag_) return !rooms_id.Contains(node.pTileContainerID);
                        else return false;
                    }, shrines_[i],
                    node => {
                        // Records the container of each placement, and a null node is skipped, so
                        // rooms_id lists only rooms already used.
                        if (node != null) rooms_id.Add(node.pTileContainerID);
                    }, null);
            }
        }
    }

    public override void NotifyUnloadingLevel(SceneExitModeEnum exit_mode) {
        Unload();
    }

    public override void DormantNotifyCreatingMatrix(
        LevelDesignParameters level_design_parameters,
        ScenePackage scene_package, LevelDesigner level_designer) {
        if (ProceduralNarrativeUtility.CheckParallelCount(this, 0, "ActivationCheck") &&
            ProceduralNarrativeUtility.CheckLevelLabels(this, level_design_parameters, spawn_level_label_, "ActivationCheck") &&
            ProceduralNarrativeUtility.CheckChance(this, spawn_chance_.GetValue(), "ActivationCheck")) {
            ProceduralNarrativeUtility.Activate(this);
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle in place: Random.Range with ints excludes its upper bound, so with
    /// length 3 and i = 0 any index from 0 to 2 can be swapped in. The serialized array itself is
    /// reordered, so the order carries over between calls.
    /// </summary>
    private void RandomizeShrines(ValrarelHandle.PrefabHandle[] shrines) {
        int shrine_length = shrines.Length;
        for (int i = 0; i < shrine_length; ++i) {
            int random_index = UnityEngine.Random.Range(i, shrine_length);
            ValrarelHandle.PrefabHandle tmp = shrines[i];
            shrines[i] = shrines[random_index];
            shrines[random_index] = tmp;
        }
    }
}
