/*
 * Sets up a boss encounter through the in-game cutscene loader. Initialize_EventHandler builds
 * cutscene data with a wait-for-player sequence and a boss sequence, passes it to loader_ in
 * WaitForPlayer mode and disables camera_trigger_. When the loader runs the spawn callback, the
 * boss is placed at boss_spawn_position_, door_ is closed and locked, and the camera trigger is
 * enabled again. When the boss enters its die state, the music's Finish parameter is set and a
 * six-second wait begins. A fade-out then starts, and its completion ends the level with
 * win_session_end_message_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valrarel.Handle;
using Valrarel.Data;
using ZenraRen;
using Priterix.Utilities;
using Priterix.Narrative;
using Priterix.LevelGeneration.KeyMaker;

public class WindBossCutsceneLoader : MonoBehaviour {

	[SerializeField] private InGameCutsceneLoaderComponent loader_;
	[SerializeField] private SequenceAsset boss_wait_player_sequence_;
	[SerializeField] private SequenceAsset boss_sequence_;
	[SerializeField] private PrefabHandle boss_prefab_;
	[SerializeField] private Transform boss_spawn_position_;
	[SerializeField] private DoorComponentBase door_;
	[SerializeField] private Collider2D camera_trigger_;
	[SerializeField] private string win_session_end_message_;

	public void Initialize_EventHandler(object sender, object paramter) {
		Initialize();
		camera_trigger_.enabled = false;
	}

	private void Initialize() {
		var cutscene_data = InGameCutsceneLoaderData.CreateData(
			boss_wait_player_sequence_,
			boss_sequence_,
			null,
			8.0f,
			new Vector2(0.0f, -7.0f),
			InGameCutsceneLoaderData.TileContainerDoorAction.CloseAndLockDoors,
			false,
			null,
			(InGameCutsceneLoaderComponent ingame_loader) => {
				var boss = SpawnBoss(boss_prefab_);
				// Removing the handler before adding it keeps it from being attached twice to the
				// same enemy component.
				boss.GetComponent<Priterix.Enemy.EnemyBase>().OnEnteredDieState -= MainBoss_OnEnteredDieState;
				boss.GetComponent<Priterix.Enemy.EnemyBase>().OnEnteredDieState += MainBoss_OnEnteredDieState;
			},
			null
		);

		loader_.pData = cutscene_data;
		loader_.Initialize(InGameCutsceneLoaderComponent.StartMode.WaitForPlayer);
	}

	private GameObject SpawnBoss(PrefabHandle boss_handle) {

		var boss = boss_handle.AcquireInstance();
		boss.transform.position = boss_spawn_position_.position;

		door_.SetLock(true);
		door_.CloseDoor(true);

		camera_trigger_.enabled = true;

		return boss;
	}

	private void MainBoss_OnEnteredDieState(Priterix.Enemy.EnemyBase enemy) {
		// The music change happens at once; the fade only starts after the 6-second wait.
		StartCoroutine(FadeOut(6.0f));
		Priterix.King.MusicManagerComponent.sSingleton.SetParameterValue(Priterix.LevelGeneration.Music.MusicMatrixPassDataLoader.kMusicEmitterIndex, "Finish", 1.0f);
	}

	private void OnFadeOutFinished() {
		Priterix.GameManager.GameFlowInterface.Scenes.Playing.LevelFinished(win_session_end_message_, false);
	}

	private IEnumerator FadeOut(float time) {
		yield return new WaitForSeconds(time);
		Priterix.Utilities.CinematicUtility.FadeOut(OnFadeOutFinished);
		yield return null;
	}
}
