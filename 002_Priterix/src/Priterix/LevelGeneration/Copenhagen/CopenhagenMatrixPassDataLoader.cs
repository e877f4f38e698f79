/*
 * Hooks the Copenhagen pass data into matrix loading. Once all pass data have loaded, it resolves
 * the registered layout orders, logs the tree and notifies listeners. The handled flag lets late
 * listeners get the data at once; it is cleared on unload.
 */
using System;
using System.Collections.Generic;
using Valrarel;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class CopenhagenMatrixPassDataLoader : MatrixPassDataLoaderBase
	{
		private event LayoutOrdersHandledDelegate OnLayoutOrdersHandled;
		private bool is_layout_orders_handled_;

		public CopenhagenMatrixPassDataLoader()
		{
			is_layout_orders_handled_ = false;
		}

		private void RaiseOnLayoutOrdersHandled(CopenhagenMatrixPassData data)
		{
			if (OnLayoutOrdersHandled != null)
			{
				OnLayoutOrdersHandled(data);
			}
		}
		public void RegisterOnLayoutOrdersHandled(LayoutOrdersHandledDelegate callback)
		{
			OnLayoutOrdersHandled += callback;

			// A listener registered after handling is called right away, and it stays subscribed
			// for later loads.
			if (is_layout_orders_handled_)
			{
				callback(Matrix.sSinglton.pMatrixPassDataCollection.GetData(typeof(CopenhagenMatrixPassData)) as CopenhagenMatrixPassData);
			}
		}

		public override List<Type> GetRequiredDataTypes()
		{
			List<Type> required_data_types = new List<Type>();
			required_data_types.Add(typeof(CopenhagenMatrixPassData));

			return required_data_types;
		}

		protected override void LoadingData(TileContainersProxyCollection tile_containers_proxy_collection, List<MatrixPassDataBase> required_datas)
		{
			// Index 0 matches the single type returned by GetRequiredDataTypes.
			CopenhagenMatrixPassData data = required_datas[0] as CopenhagenMatrixPassData;

			// This is deferred to the all-loaded event, so layout jobs must be registered before
			// that event fires.
			MatrixPassDatasLoadedDelegate callback = delegate ()
			{
				data.OrdersFinished();
				data.ShowLog();
				is_layout_orders_handled_ = true;
				RaiseOnLayoutOrdersHandled(data);
			};

			Matrix.sSinglton.pLevelDesignParameters.OnMatrixPassDatasLoaded += callback;
		}

		protected override void UnloadingData(SceneExitModeEnum exit_mode)
		{
			is_layout_orders_handled_ = false;
		}
	}
}
