/*
 * Serializable level design settings: mode, procedural parameters, map margin, labels and floor
 * data. It also has events for the stages of matrix generation. The events fire only through the
 * public Raise methods, which callers invoke as generation progresses. Each Raise method does
 * nothing when no handler is attached. Clone copies the settings but not the subscribers.
 */
using Valrarel;
using System.Collections.Generic;
using UnityEngine;
using Priterix.Morta;
using Priterix.LevelGeneration.Parameters;

namespace Priterix.LevelGeneration
{
	[System.Serializable]
	public class LevelDesignParameters : IValrarelClonable<LevelDesignParameters>
	{
		public event MatrixStructureCreatedDelegate OnMatrixStructureCreated;
		public event MatrixStructureProxyCreateDelegate OnMatrixStructureProxyCreated;
		public event MatrixRoomsCreatedDelegate OnMatrixRoomsCreated;
		public event MatrixPassDataCollectionGeneratedDelegate OnMatrixPassDataCollectionGenerated;
		public event MatrixPassDatasLoadedDelegate OnMatrixPassDatasLoaded;
		public event MatrixGeneratedDelegate OnMatrixGenerated;
		public event MatrixGenerationFailedDelegate OnFailed;


		//Properties
		//------------------------------
		public LevelDesignModeEnum pMode { get { return this.mode_; } }
		//------------------------------
		public ProceduralLevelDesignParameters pProceduralParameters { get { if(this.mode_ == LevelDesignModeEnum.Procedural) return this.procedural_parameters_; else return null; } }
		//------------------------------
		public int pMapMarginSize {
			get{return this.map_margin_size_;}
			set{this.map_margin_size_ = value;}
		}
		//------------------------------
		public FloorDataAsset pFloorData {
			get{return this.floor_data_;}
			set{this.floor_data_ = value;}
		}

		//Fields
		//------------------------------
		[SerializeField]
		private LevelDesignModeEnum mode_;
		//------------------------------
		[SerializeField]
		private ProceduralLevelDesignParameters procedural_parameters_;
		//------------------------------
		[SerializeField]
		private int map_margin_size_;
		//------------------------------
		[SerializeField]
		private List<LevelLabelEnum> labels_;
		//------------------------------
		[SerializeField]
		private FloorDataAsset floor_data_;

		//Constructing
		//------------------------------
		public LevelDesignParameters()
		{
			// Default margin of 2; values stored in serialized data overwrite it when the object
			// is loaded.
			this.map_margin_size_ = 2;
		}

		//Methods
		//------------------------------
        public LevelDesignParameters Clone()
        {
            // Procedural parameters are deep-cloned through their own Clone, which throws if
            // procedural_parameters_ is null even when the mode is not procedural. Labels are
            // copied with CloneListNonRecursive, and the floor data is assigned directly rather
            // than cloned. Event subscribers are not carried over, since the new object starts
            // with none.
            LevelDesignParameters clone = new LevelDesignParameters()
            {
                mode_ = this.mode_,
                procedural_parameters_ = this.procedural_parameters_.Clone(),
                map_margin_size_ = this.map_margin_size_,
                labels_ = this.labels_.CloneListNonRecursive(),
				floor_data_ = this.floor_data_
            };
            return clone;
        }
		//------------------------------
        public object ObjectClone()
        {
            return this.Clone();
        }
		//------------------------------
		public void RaiseOnMatrixStructureCreatedEvent(MatrixStructure structure)
		{
			// Every Raise method follows this check-then-invoke pattern; without the null check,
			// raising an event with no handlers would throw.
			if(this.OnMatrixStructureCreated != null)
				this.OnMatrixStructureCreated(structure);
		}
		//------------------------------
		public void RaiseOnMatrixStructureProxyCreatedEvent(TileContainersProxyCollection tile_containers_proxy_collection)
		{
			if(this.OnMatrixStructureProxyCreated != null)
				this.OnMatrixStructureProxyCreated(tile_containers_proxy_collection);
		}
		//------------------------------
		public void RaiseOnMatrixRoomsCreated()
		{
			if(this.OnMatrixRoomsCreated != null)
				this.OnMatrixRoomsCreated();
		}
		//------------------------------
		public void RaiseOnMatrixPassDataCollectionGenerated(MatrixPassDataCollection data_collection)
		{
			if(this.OnMatrixPassDataCollectionGenerated != null)
				this.OnMatrixPassDataCollectionGenerated(data_collection);
		}
		//------------------------------
		public void RaiseOnMatrixPassDatasLoaded()
		{
			if(this.OnMatrixPassDatasLoaded != null)
				this.OnMatrixPassDatasLoaded();
		}
		//------------------------------
		public void RaiseOnMatrixGenerated()
		{
			if(this.OnMatrixGenerated != null)
				this.OnMatrixGenerated();
		}
		//------------------------------
		public void RaiseOnFailed(LevelDesignParameters level_design_parameters, LevelTraceHandle trace_handle)
		{
			// Passes on the parameters and trace handle supplied by the caller, which need not be
			// this instance.
			if(this.OnFailed != null)
				this.OnFailed(level_design_parameters, trace_handle);
		}
		//------------------------------
		public bool CheckLabel(LevelLabelEnum label)
		{
			// Throws if labels_ is null; duplicate labels in the list make no difference to the
			// answer.
			return this.labels_.Contains(label);
		}
	}
}
