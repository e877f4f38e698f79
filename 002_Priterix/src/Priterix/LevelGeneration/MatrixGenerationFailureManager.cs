/*
 * Counts matrix generation failures reported through the event target and, once
 * target_fail_counter_ failures have accumulated, cancels and unloads the current matrix,
 * lengthens the main path, and runs generation again with the same parameters and trace handle.
 * AddRoom allows at most max_added_rooms_count_ lengthenings; failures after that still
 * regenerate, but with the same length.
 */
using UnityEngine;

namespace Priterix.LevelGeneration
{
	using Priterix.Utilities;

	public class MatrixGenerationFailureManager : MonoBehaviour
	{
		[SerializeField]
		private	int	target_fail_counter_;

		[SerializeField]
		private int max_added_rooms_count_;

		[SerializeField]
		private int add_count_;

		private int fail_counter_;

		private int added_rooms_counter_;

		public MatrixGenerationFailureManager()
		{
			target_fail_counter_ = 1;
			max_added_rooms_count_ = 2;
			add_count_ = 1;
		}

		[Valrarel.Events.EventTarget] private void MatrixGenerationFailed(LevelDesigner level_designer, LevelDesignParameters level_design_parameters, LevelTraceHandle trace_handle)
		{
			fail_counter_++;
			if (fail_counter_ >= target_fail_counter_)
			{
				// Subtracting the target instead of zeroing keeps the count consistent. With the
				// default target of 1, every failure triggers a retry.
				fail_counter_ -= target_fail_counter_;
				Debug.LogWarning("Managing matrix generation failure!");
				Matrix sigleton = Matrix.sSinglton;
				sigleton.CancelGeneration();
				sigleton.Unloading(true, false);
				// The length change happens before GenerateMatrix, so the rerun reads the modified
				// range. With defaults of 2 and 1, the first two handled failures each add 1.
				AddRoom(level_design_parameters);
				level_designer.GenerateMatrix(level_design_parameters,trace_handle);
			}
		}

		private void AddRoom(LevelDesignParameters level_design_parameters)
		{
			if (added_rooms_counter_ < max_added_rooms_count_)
			{
				added_rooms_counter_++;
				level_design_parameters.pProceduralParameters.pStructure.pMainPathLengthRange += add_count_;
				Debug.Log("Main path length increased!");
			}
			else
			{
				Debug.LogWarning("Max added room count is reached!");
			}
		}
	}
}
