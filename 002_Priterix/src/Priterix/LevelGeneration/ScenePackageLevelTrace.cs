/*
 * Supports level generation tracing: event kinds from start through room creation and failure
 * events prefixed TCFail, to total failure or success; callbacks for trace state and for a created
 * matrix structure; and a container exposing trace state, structure and commit hash, with register
 * and unregister pairs for two notifications.
 */
using System;
using UnityEngine;

namespace Priterix.LevelGeneration {
	public enum LevelTraceEventEnum {
		Started,
		RoomCreated,
		TCFail_NoTargetChunk1,
		TCFail_NoRequiredSourceDoorDirection,
		TCFail_NoSourceDoor,
		TCFail_NoTargetChunk2,
		TCFail_NoAppropriateTargetDoor,
		TCFail_AreaNotAvailable,
		TCFail_Exception,
		Failure_Total,
		Success,
	}
	public delegate void LevelTraceHandleDelegate( LevelTraceHandle trace_handle, LevelTraceState state );
	public delegate void TraceMatrixStructureCreatedDelegate( LevelTraceHandle trace_handle, MatrixStructure matrix_structure );
	public interface ILevelTraceStateContainer {
		LevelTraceState GetTraceState();
		MatrixStructure GetMatrixStructure();
		string GetCommitHash();

		void RegisterMatrixStructureCreated( Action callback );
		void UnregisterMatrixStructureCreated( Action callback );

		void RegisterStateInvalidateCallback( Action callback );
		void UnregisterStateInvalidateCallback( Action callback );
	}
}
