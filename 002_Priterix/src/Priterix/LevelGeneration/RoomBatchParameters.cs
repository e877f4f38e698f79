/*
 * Serializable batch of weighted room types with a count range. GetRandomRoomCapsuleList draws a
 * random count, then repeats a weighted pick among room types that have not reached their maximum.
 * Each pick builds one capsule and records the picked generator in the caller's list. The weight
 * sum is recomputed before every pick because a type that reaches its maximum drops out.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;

namespace Priterix.LevelGeneration
{
    [System.Serializable]
    public class RoomBatchParameters : IValrarelClonable<RoomBatchParameters>
    {
        //Properties
        //------------------------------
        public RangeValue pCountRange { get { return this.count_range_; } }
        //------------------------------
        public List<RoomParameters> pRoomsParameters { get { return this.rooms_parameters_; } }

        //Fields
        //------------------------------
        [SerializeField]
        private string name_;
        //------------------------------
        [SerializeField]
        private RangeValue count_range_;
        //------------------------------
        [SerializeField]
        private List<RoomParameters> rooms_parameters_;

        //Con- and Destructing
        //------------------------------
        public RoomBatchParameters(RangeValue count_range, List<RoomParameters> room_parameters)
        {
            this.count_range_ = count_range;
            this.rooms_parameters_ = room_parameters;
        }

        //Methods
        //------------------------------
        public List<TileContainerGeneratorCapsule> GetRandomRoomCapsuleList(ref List<RoomGeneratorAsset> tile_container_generators)
        {
            List<TileContainerGeneratorCapsule> tile_container_generator_capsules = new List<TileContainerGeneratorCapsule>();
            // The loop may stop short of this count once no type is eligible.
            int count = this.count_range_.GetRandomInt();
            for(int current_room_index = 0; current_room_index < count; ++current_room_index)
            {
                float probabilities_sum = this.CalcualteProbabilitiesSum(tile_container_generator_capsules);
                TileContainerGeneratorCapsule tile_container_generator_capsule = this.GetRandomTileContainerGeneratorCapsule(tile_container_generator_capsules, ref tile_container_generators, probabilities_sum);
                // Null means nothing could be picked, for example because all types are at their
                // maximum or all eligible weights are zero, so later iterations would fail too.
                if(tile_container_generator_capsule == null)
                    break;
                tile_container_generator_capsules.Add(tile_container_generator_capsule);
            }
            return tile_container_generator_capsules;
        }
        //------------------------------
        private float CalcualteProbabilitiesSum(List<TileContainerGeneratorCapsule> tile_containers)
        {
            float sum = 0;
            for(int current_index = 0; current_index < this.rooms_parameters_.Count; ++current_index)
            {
                RoomParameters room_parameters = this.rooms_parameters_[current_index];
                int current_count = RoomBatchParameters.GetCurrentRoomTypeCount(tile_containers, room_parameters.pRoomType);
                // Types at their cap contribute no weight, so a max count of 0 excludes the type
                // entirely.
                if(current_count >= room_parameters.pMaxCount)
                    continue;
                sum += room_parameters.pProbability;
            }
            return sum;
        }
        //------------------------------
        private TileContainerGeneratorCapsule GetRandomTileContainerGeneratorCapsule(List<TileContainerGeneratorCapsule> tile_containers, ref List<RoomGeneratorAsset> tile_container_generators, float probabilities_sum)
        {
            // The float overload of Random.Range can return the maximum itself, so p lies in [0,
            // sum] inclusive.
            float p = Random.Range(0, probabilities_sum);
            float last = 0;
            float current = 0;
            for(int current_index = 0; current_index < this.rooms_parameters_.Count; ++current_index)
            {
                RoomParameters room_parameters = this.rooms_parameters_[current_index];
                int current_count = RoomBatchParameters.GetCurrentRoomTypeCount(tile_containers, room_parameters.pRoomType);
                if(current_count >= room_parameters.pMaxCount)
                    continue;
                last = current;
                current += this.rooms_parameters_[current_index].pProbability;
                // Each eligible type owns the interval [last, current), and the extra clause gives
                // p exactly equal to the sum to the last eligible type with non-zero weight.
                // Example: weights 1 and 3 give sum 4; p = 2.5 falls in [1, 4) and picks the
                // second, and p = 4 also picks it. With only zero weights nothing matches and null
                // is returned.
                if(p >= last && (p < current || (p == probabilities_sum && current == probabilities_sum && current > last)))
                    return this.rooms_parameters_[current_index].CreateTileContainerGeneratorCapsule(ref tile_container_generators);
            }
            return null;
        }
        //------------------------------
        private static int GetCurrentRoomTypeCount(List<TileContainerGeneratorCapsule> tile_containers, RoomGeneratorAsset tile_container_generator_asset)
        {
            int count = 0;
            for(int current_index = 0; current_index < tile_containers.Count; ++current_index)
            {
                // Counting is by generator asset GUID, so two entries for the same asset count
                // toward each other's caps.
                if(tile_containers[current_index].pTileContainerGeneratorAssetGUID == tile_container_generator_asset.pGUID)
                    count++;
            }
            return count;
        }

        //IClonable
        //------------------------------
        public RoomBatchParameters Clone()
        {
            // The count range and room entries are cloned, and RoomParameters.Clone gives each
            // cloned entry a new dynamic GUID.
            RoomBatchParameters clone = new RoomBatchParameters(this.count_range_.Clone(), this.rooms_parameters_.CloneListRecursive());
            clone.name_ = this.name_;
            return clone;
        }
        //------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
    }
}
