/*
 * Holds the layout path tree and a queue of layout jobs. Jobs are registered first. OrdersFinished
 * then runs them by priority: it calls every choose callback, which can pick points from the tree,
 * then finalizes the path on the root, then calls every done callback. After that the object is
 * locked: RegisterLayoutJob throws, and GetAllPoints becomes usable.
 */
using System;
using System.Collections.Generic;
using Valrarel;
using Valrarel.Pool;
using Valrarel.Utilities;
using UnityEngine;

namespace Priterix.LevelGeneration.Copenhagen
{
	public class CopenhagenMatrixPassData : MatrixPassDataBase
	{
		/// <summary>
		/// One registered layout job: its priority, the callback run during selection, and the
		/// callback run after the path is finalized.
		/// </summary>
		private class CopenhagenOrder
		{
			public LayoutChoosePriority pPrioriry { get; private set; }
			public LayoutChooseDelegate pChooseCallback { get; private set; }
			public LayoutDoneDelegate pDoneCallback { get; private set; }

			public CopenhagenOrder(LayoutChoosePriority priority, LayoutChooseDelegate choose_callback, LayoutDoneDelegate done_callback)
			{
				pPrioriry = priority;
				pChooseCallback = choose_callback;
				pDoneCallback = done_callback;
			}
		}

		private List<CopenhagenOrder> orders_;
		private bool is_finished_;

		public LayoutPathNode pRootNode { get; private set; }

		public CopenhagenMatrixPassData(LayoutPathNode root_node)
		{
			pRootNode = root_node;

			orders_ = new List<CopenhagenOrder>();
			is_finished_ = false;
		}

		/// <summary>
		/// Merges another pass by appending its root's direct children and points under this root;
		/// the other root node itself is not added.
		/// </summary>
		public override void Add(MatrixPassDataBase operand_b)
		{
			CopenhagenMatrixPassData data_b = operand_b as CopenhagenMatrixPassData;
			pRootNode.pChildren.AddRange(data_b.pRootNode.pChildren);
			pRootNode.pPoints.AddRange(data_b.pRootNode.pPoints);
		}

		public void RegisterLayoutJob(LayoutChoosePriority priority, LayoutChooseDelegate choose_callback, LayoutDoneDelegate done_callback)
		{
			if (is_finished_)
			{
				throw new Exception("Copenhagen layout job is finished already!");
			}

			orders_.Add(new CopenhagenOrder(priority, choose_callback, done_callback));
		}

		/// <summary>
		/// The order matters: choose callbacks run highest priority first and all before
		/// FinalizePath, and done callbacks see the finalized tree. is_finished_ is set last, so
		/// GetAllPoints throws if called from inside a choose or done callback.
		/// </summary>
		public void OrdersFinished()
		{
			SortOrders();
			InvokeChooseCallbacks();
			DoTheFinalSelection();
			InvokeDoneCallbacks();

			is_finished_ = true;
		}

		public void ShowLog()
		{
			string log = pRootNode.GetLog().ToString();
			Debug.Log("Layout state\n" + log);
		}

		public LayoutPointNode GetRandomPoint(Predicate<LayoutPointNode> predicate, Action<LayoutPointNode> post_selection_callback = null)
		{
			// The pooled list is only scratch space: the point is picked and the callback run
			// before the list goes back to the pool.
			List<LayoutPointNode> points = ListPoolComponent.sSingleton.AcquireList<LayoutPointNode>();
			pRootNode.GetTagPoints(points, predicate);
			LayoutPointNode point = points.GetRandomItem();

			if (post_selection_callback != null)
			{
				post_selection_callback(point);
			}

			points.ReleaseToPool();
			return point;
		}

		public List<LayoutPointNode> GetAllPoints(Predicate<LayoutPointNode> predicate)
		{
			if (is_finished_)
			{
				List<LayoutPointNode> points = new List<LayoutPointNode>();
				pRootNode.GetTagPoints(points, predicate);
				return points;
			}
			else
			{
				throw new Exception("GetPoints can't be called before all orders finished!");
			}
		}

		private void SortOrders()
		{
			orders_.Sort((CopenhagenOrder a, CopenhagenOrder b) =>
			{
				// Subtracting a from b sorts descending: priorities 1 and 3 give 3 - 1 = 2, so the
				// job with priority 3 runs first. List.Sort is not stable, so equal priorities
				// have no fixed order.
				return (int)b.pPrioriry - (int)a.pPrioriry;
			});
		}
		private void InvokeChooseCallbacks()
		{
			for (int i = 0; i < orders_.Count; i++)
			{
				orders_[i].pChooseCallback(this);
			}
		}
		private void DoTheFinalSelection()
		{
			pRootNode.FinalizePath();
		}
		private void InvokeDoneCallbacks()
		{
			for (int i = 0; i < orders_.Count; i++)
			{
				orders_[i].pDoneCallback();
			}
		}
	}
}
