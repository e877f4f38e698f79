using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Valrarel.Messaging;
using Priterix.GameManager;
using Priterix.LevelGeneration;
using Priterix.Utilities;
using Xunit;

namespace Priterix.Tests
{
	public class LevelGenerationTests
	{
		const string kCommit = "0123456789abcdef0123456789abcdef01234567";

		class LevelDesignerBox : IHermesMessageReciever
		{
			public LevelTraceHandle pTrace;

			public void HermesMessageRecieved(HermesMessage message)
			{
				pTrace = (LevelTraceHandle)message.pContents[3];
			}
		}

		static string TempDirectory()
		{
			string directory = Path.Combine(Path.GetTempPath(), "priterix-trace-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(directory);
			return directory;
		}

		static LevelTraceLogReader Reader(string file)
		{
			GameObject holder = new GameObject("Trace reader");
			holder.SetActive(false);
			LevelTraceLogReader reader = holder.AddComponent<LevelTraceLogReader>();
			Engine.Fill(reader, "log_file_name_", file);
			Engine.Fill(reader, "delay_", 0.1f);
			holder.SetActive(true);
			return reader;
		}

		[Fact]
		public void LevelTraceRecordedWhileTheLevelIsSetUpIsReadBackStepByStep()
		{
			Engine.NewScene();
			string directory = TempDirectory();
			GameObject managers = new GameObject("Managers");
			managers.AddComponent<Hermes>();
			GameManagerComponent game = managers.AddComponent<GameManagerComponent>();
			game.enabled = false;
			Engine.Fill(game, "git_handle_", Engine.Fill(ScriptableObject.CreateInstance<GitHandleAsset>(), "current_commit_hash_", kCommit));
			LevelDesignerBox designer = new LevelDesignerBox();
			Hermes.sSingleton.RegisterMessageBox("LevelDesigner", designer);

			GameObject level = new GameObject("Level");
			LevelSceneSetuperComponent setuper = level.AddComponent<LevelSceneSetuperComponent>();
			LevelTraceComponent trace_view = level.AddComponent<LevelTraceComponent>();
			Engine.Fill(trace_view, "level_trace_state_container_", setuper);
			Engine.Fill(trace_view, "is_log_recording_enabled_", true);
			Engine.Fill(trace_view, "recording_directory_", directory);
			Engine.Frames(1);

			setuper.StartSetupingLevel_EventHandler(this, new object[] { null, null, null });
			Assert.NotNull(designer.pTrace);
			designer.pTrace.StructureCreated(new MatrixStructure());
			LevelTraceEvent created = new LevelTraceEvent();
			created.SetEvent_RoomCreated(1, 0, "room-guid");
			designer.pTrace.OneStepDone(new LevelTraceState(new TileContainersProxyCollection(2), created));
			LevelTraceEvent done = new LevelTraceEvent();
			done.SetEvent_Success();
			designer.pTrace.OneStepDone(new LevelTraceState(new TileContainersProxyCollection(2), done));

			string[] logs = Directory.GetFiles(directory, "matrix.log", SearchOption.AllDirectories);
			Assert.Single(logs);

			LevelTraceLogReader reader = Reader(logs[0]);
			List<LevelTraceEventEnum> read = new List<LevelTraceEventEnum>();
			reader.RegisterStateInvalidateCallback(() => read.Add(reader.GetTraceState().pLastDoneEvent.pEvent));
			Engine.Frames(1);
			Assert.Equal(kCommit, reader.GetCommitHash());
			Assert.NotNull(reader.GetMatrixStructure());

			Engine.Frames(30, 0.02f);
			Assert.Equal(new[] { LevelTraceEventEnum.RoomCreated, LevelTraceEventEnum.Success }, read);
			Assert.Equal(2, reader.GetTraceState().pProxyCollection.pCarveDepth);
			Assert.False(reader.enabled);
			reader.gameObject.SetActive(false);
			Directory.Delete(directory, true);
		}

		[Fact]
		public void TraceReaderWithoutItsLogFileTurnsItselfOff()
		{
			Engine.NewScene();
			LevelTraceLogReader reader = Reader(Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".log"));
			Engine.Frames(2);

			Assert.False(reader.enabled);
			Assert.Null(reader.GetCommitHash());
		}

		[Fact]
		public void TraceEventNamesTheChunkThatFailedOnlyForChunkFailures()
		{
			LevelTraceEvent no_door = new LevelTraceEvent();
			no_door.SetEvent_TCFail_NoAppropriateTargetDoor(4, 2, "room", "door", "chunk-a");
			Assert.Equal("chunk-a", no_door.GetFailedSelectedChunkGUID());

			LevelTraceEvent no_area = new LevelTraceEvent();
			no_area.SetEvent_TCFail_AreaNotAvailable(5, 2, "room", "door", "chunk-b", "target-door", new Rect(0f, 0f, 4f, 4f));
			Assert.Equal("chunk-b", no_area.GetFailedSelectedChunkGUID());
			Assert.Equal(new Rect(0f, 0f, 4f, 4f), no_area.pArea);

			LevelTraceEvent no_chunk = new LevelTraceEvent();
			no_chunk.SetEvent_TCFail_NoTargetChunk1(6, 2, "room", 2, 3);
			Assert.Equal(string.Empty, no_chunk.GetFailedSelectedChunkGUID());
			Assert.Equal(Valrarel.Utilities.LogTypeEnum.Log, no_chunk.pEvent.GetLogTypeEnum());
			Assert.Equal(Valrarel.Utilities.LogTypeEnum.Error, LevelTraceEventEnum.Failure_Total.GetLogTypeEnum());
		}
	}
}
