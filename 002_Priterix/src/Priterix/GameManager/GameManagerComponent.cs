/*
 * Tracks run, player and scene-loading state and connects it to the save file. Start initializes
 * the state machine component, loads the save file and registers this object as the
 * "GameStateManager" message box. Loading reads a header, deserializes a GameManagerSaveData and
 * lets the save version manager discard it. It then pushes each memento into the inventory,
 * narration, home proxy, profile and mental text objects, and saving gathers the same sources
 * back. Scene changes first clear players, corpses and pooled objects, then load a scene, and may
 * message "LevelGenerator". Player objects are rebuilt from players_description_ when GetPlayers
 * finds them out of sync.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valrarel.Messaging;
using Valrarel.Utilities;
using Valrarel;
using Valrarel.Pool;
using Valrarel.Data;
using Priterix.LevelGeneration;
using Priterix.Save;
using Priterix.Castle;
using Priterix.Utilities;
using Priterix.King;
using Priterix.Loot;
using Priterix.Morta;
using Priterix.UI;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.Inventory;
using Priterix.CameraManager;
using Priterix.Home;

namespace Priterix.GameManager
{
	/// <summary>
	/// GameManagerComponent is responsible to save and load previous state of the game and keeping track of game state.
	/// </summary>
	public class GameManagerComponent : MonoBehaviour , IHermesMessageReciever , ISaveDataContainer<GameManagerSaveData>
	{
		#region const

		/// <summary>
		/// Resolved to a full path by SaveUtility; the same name is used by Load, Save and both
		/// clear methods.
		/// </summary>
		private const string kSaveFileName = "save.sav";
		/// <summary>
		/// Copied over the save file when clearing with SaveClearMode.ReplaceWithDefault.
		/// </summary>
		private const string kDefaultSaveFileName = "default.sav";

		#endregion

		#region private static variables

		/// <summary>
		/// Assigned in Awake and returned by sSingleton only while the application is playing.
		/// </summary>
		private static GameManagerComponent sPrivateSingleton;
		/// <summary>
		/// Filled by FindObjectOfType the first time sSingleton is read outside play mode, so
		/// edit-time code can reach a scene instance before Awake has run.
		/// </summary>
		private static GameManagerComponent sEditorPrivateSingleton;

		#endregion

		#region delegates

		/// <summary>
		/// Raised by SetPauseState with the new value, even when it equals the previous one.
		/// </summary>
		public event Action< bool > OnPauseStateChanged;

		/// <summary>
		/// Static, so listeners can subscribe before any instance exists. It is raised by the
		/// instant path of ClearSaveDataGame after the file is removed or replaced and before scene
		/// 0 reloads.
		/// </summary>
		public static event Action OnClearingSave;
		/// <summary>
		/// Raised at the start of ClearScene, before any player or pooled object is released.
		/// </summary>
		public event Action OnClearingScene;

		#endregion

		#region singleton

		public static GameManagerComponent sSingleton
		{
			get
			{
				if( Application.isPlaying )
				{
					return sPrivateSingleton;
				}
				else
				{
					if( sEditorPrivateSingleton == null )
					{
						sEditorPrivateSingleton = FindObjectOfType< GameManagerComponent >();
					}

					return sEditorPrivateSingleton;
				}
			}
		}

		#endregion

		#region public properties

		public LevelGeneration.ScenePackage pScenePackage
		{
			get
			{
				return scene_package_;
			}
		}

		public GitHandleAsset pGitHandle
		{
			get
			{
				return git_handle_;
			}
		}

		public GameModeEnum pMode
		{
			get
			{
				return mode_;
			}
		}

		public bool pIsDebugTextEnabled
		{
			get
			{
				return is_debug_text_enabled_;
			}
			set
			{
				is_debug_text_enabled_ = value;
			}
		}

		public bool pJumpOverSplashScreen
		{
			get
			{
				return jump_over_splash_screen_;
			}
		}

		public GameVersionAsset pGameVersion
		{
			get
			{
				return game_version_;
			}
		}

		#endregion

		#region variables with custom editor

		/// <summary>
		/// At -1, Awake leaves Application.targetFrameRate untouched.
		/// </summary>
		[SerializeField]
		private int target_frame_rate_ = -1;

		/// <summary>
		/// Number of Update calls that LoadScene waits before loading; zero or less loads at once.
		/// </summary>
		[SerializeField]
		private int scene_loading_delay_frames_;

		[SerializeField]
		private SaveVersionManagerComponent save_version_manager_component_;

		[SerializeField]
		private Valrarel.Scene home_scene_;

		[SerializeField]
		private Valrarel.Scene empty_scene_;

		[SerializeField]
		private ScenePackage scene_package_;

		[SerializeField]
		private GitHandleAsset git_handle_;

		[SerializeField]
		private GameModeEnum mode_;

		[SerializeField]
		private bool is_debug_text_enabled_;

		[SerializeField]
		private bool jump_over_splash_screen_;

		[SerializeField]
		private GameVersionAsset game_version_;

		#endregion

		#region static functions

		private static void RaiseOnClearingSave()
		{
			if( OnClearingSave != null )
			{
				OnClearingSave();
			}
		}

		private void RaiseOnClearingScene()
		{
			if( OnClearingScene != null )
			{
				OnClearingScene();
			}
		}

		#endregion

		#region stats tracking

		public void LevelStarted()
		{
			ProfileDataComponent.sSingleton.pRunStats.LevelStarted();
		}

		public void LevelFinished()
		{
			ProfileDataComponent.sSingleton.pRunStats.LevelFinished();
		}

		public void RunStarted()
		{
			// RunStarted uses inventory_component_, which is cached in Start, so it must not be
			// called before Start. It empties the previous run's event reports and removes the
			// soul item from the inventory.
			pIsInRun = true;
			ClearEventReports();
			ProfileDataComponent.sSingleton.pStats.RunStarted();
			ProfileDataComponent.sSingleton.pRunStats.RunStarted();
			
			pIsSessionStartedRecently = true;

			inventory_component_.RemoveItem( LootStaticDataContainer.sSingleton.GetSoulInventoryAsset() );
		}

		public void RunFinished( GameRunFinishReasonEnum reason , out float duration , out float total_xp_gain ,
		                         out float total_heal , out int total_killed_enemy , out int passed_floors )
		{
			pIsInRun = false;
			ProfileDataComponent.sSingleton.pStats.RunFinished();
			ProfileDataComponent.sSingleton.pRunStats.RunFinished( reason , out duration , out total_xp_gain , 
																	out total_heal , out total_killed_enemy , out passed_floors );
		}

		/// <summary>
		/// Created in Awake and emptied only by RunStarted, so reports build up over the whole run.
		/// </summary>
		public List< ReportItemData > pRecentlyEventsReport
		{
			get;
			private set;
		}

		private void ClearEventReports()
		{
			pRecentlyEventsReport.Clear();
		}

		public void AddEventReport( ReportItemData item )
		{
			pRecentlyEventsReport.Add( item );
		}

		#endregion

		#region enemy corpse data

		/// <summary>
		/// Awake replaces this with a new empty list, so entries set in the inspector are not used
		/// at runtime.
		/// </summary>
		[SerializeField]
		private List< EnemyCorpseData > enemy_corpses_;

		public List< EnemyCorpseData > pEnemyCorpses
		{
			get
			{
				return enemy_corpses_;
			}
		}

		public void ReleaseEnemyCorpse( EnemyCorpseData corpse_data )
		{
			// The corpse object goes back to the pool first. If the data is not in the list,
			// Remove leaves the list unchanged.
			ObjectPool.sSingleton.ReleaseInstance( corpse_data.pCorpseGameObject , true );
			pEnemyCorpses.Remove( corpse_data );
		}

		public List< EnemyCorpseData > GetEnemyCorpsesAroundPoint( Vector2 point , float radius )
		{
			// Distance is measured in 2D, ignoring z, and corpses exactly on the radius are
			// included. Example: a corpse at (3,4) with point (0,0) is 5 away and is returned for
			// radius 5.
			return pEnemyCorpses.FindAll( delegate ( EnemyCorpseData corpse_data )
			{
				return ( ( Vector2 ) corpse_data.pCorpseGameObject.transform.position - point ).magnitude <= radius;
			} );
		}

		#endregion

		#region run variables

		private bool is_in_run_ = false;

		public bool pIsInRun
		{
			get
			{
				// In EditorMode this is true whatever is_in_run_ holds, so TryGetActiveLevelDetail
				// always succeeds there.
				return is_in_run_ || mode_ == GameModeEnum.EditorMode;
			}
			private set
			{
				is_in_run_ = value;
			}
		}

		public bool pIsSessionStartedRecently
		{
			get;
			set;
		}

		public bool pIsInHome
		{
			get;
			private set;
		}

		[SerializeField]
		private FloorDataAsset editor_floor_data_;

		[SerializeField]
		private FloorDataAsset active_floor_data_;

		public FloorDataAsset pActiveFloorData
		{
			get
			{
				// ClearScene nulls active_floor_data_, so in EditorMode the editor floor is used
				// after every clear until new floor data is set.
				if( mode_ == GameModeEnum.EditorMode && active_floor_data_ == null )
				{
					return editor_floor_data_;
				}
				else
				{
					return active_floor_data_;
				}
			}
		}

		public void LeavingHome()
		{
			pIsInHome = false;
		}

		public void EnteredHome()
		{
			pIsInHome = true;
		}

		/// <summary>
		/// Written by SetActiveLevelDetail and read only by TryGetActiveLevelDetail while pIsInRun
		/// is true.
		/// </summary>
		private MortaPlacesEnum current_active_morta_place_;
		private int current_active_level_index_;

		public void SetActiveLevelDetail( MortaPlacesEnum place , int level_index )
		{
			current_active_morta_place_ = place;
			current_active_level_index_ = level_index;
		}

		public bool TryGetActiveLevelDetail( out MortaPlacesEnum place , out int level_index )
		{
			if( pIsInRun )
			{
				place = current_active_morta_place_;
				level_index = current_active_level_index_;
				return true;
			}
			else
			{
				// Outside a run, the out values are None and -1 and the method returns false.
				place = MortaPlacesEnum.None;
				level_index = -1;
				return false;
			}
		}

		#endregion

		#region players

		[SerializeField]
		private List< PlayerDescription > players_description_;

		public List< PlayerDescription > pPlayersDescription
		{
			get
			{
				return players_description_;
			}
		}

		//NOTE: Only works with one player character.
		public PlayerCharacterEnum GetActivePlayerEnum()
		{
			// Needs at least one description; SetSelectedCharacter leaves exactly one.
			return players_description_[ 0 ].pPlayerCharacterEnum;
		}

		/// <summary>
		/// In GameMode this lines up index by index with players_description_, with null where a
		/// description is NO_ONE.
		/// </summary>
		private List< PlayerBase > players_;

		public List< PlayerBase > GetPlayers( bool initialize_if_not_valid = false )
		{
			// An out-of-sync list is always cleared but is rebuilt only on request or in
			// EditorMode. So a GameMode call with false can return an empty list, and a call with
			// true also runs Initialize_RunStart on each new player.
			if( GetIsPlayersValid() == false )
			{
				ClearPlayers();

				if( initialize_if_not_valid || mode_ == GameModeEnum.EditorMode )
				{
					InitializePlayersGameobject( initialize_if_not_valid );
				}
			}

			return players_;
		}

		private bool GetIsPlayersValid()
		{
			// In GameMode, valid means equal counts and, at each index, either a null player with
			// a NO_ONE description or a player whose description equals the stored one. Example: a
			// non-NO_ONE description at index 0 with a null player there is invalid. In other
			// modes, any non-empty list counts as valid.
			if( mode_ == GameModeEnum.GameMode )
			{
				if( players_description_.Count != players_.Count )
				{
					//NOTE: This will happen when joining in a new dungeon but player have died in the previous dungeon.
					return false;
				}

				for( int i = 0 , player_count = players_description_.Count ; i < player_count ; i++ )
				{
					if( players_[ i ] == null )
					{
						if( players_description_[ i ].pPlayerCharacterEnum != PlayerCharacterEnum.NO_ONE )
						{
							return false;
						}
					}
					else if( players_[ i ].pPlayerDescription.Equals( players_description_[ i ] ) == false )
					{
						return false;
					}
				}

				return true;
			}
			else
			{
				return players_.Count > 0;
			}
		}

		private void ClearPlayers()
		{
			// Removes entries from the front until the list is empty. Only in GameMode are
			// non-null players released with CleanAndRelease; in other modes entries are just
			// dropped.
			while( players_.Count > 0 )
			{
				PlayerBase current_player = players_[ 0 ];

				if( mode_ == GameModeEnum.GameMode && current_player != null )
				{
					//NOTE: If game mode is 'EditorMode' player gameobjects have been placed already.
					players_[ 0 ].CleanAndRelease();
				}

				players_.RemoveAt( 0 );
			}
		}

		private void InitializePlayersGameobject( bool initialize_players )
		{
			// In GameMode, one instance is created through CargoComponent per description, in
			// order, and NO_ONE gets a null slot.
			if( mode_ == GameModeEnum.GameMode )
			{
				for( int i = 0 , player_count = players_description_.Count ; i < player_count ; i++ )
				{
					PlayerCharacterEnum player_char_enum = players_description_[ i ].pPlayerCharacterEnum;

					PlayerBase player;
					if( player_char_enum == PlayerCharacterEnum.NO_ONE )
					{
						player = null;
					}
					else
					{
						GameObject player_gameobject = CargoComponent.sSingleton.CreatePlayerInstance( player_char_enum );

						player = player_gameobject.GetComponent< PlayerBase >();

						if( initialize_players )
						{
							player.Initialize_RunStart( players_description_[ i ] );
						}

						// New instances are created deactivated.
						player.gameObject.SetActive( false );
					}

					players_.Add( player );
				}
			}
			else
			{
				// In other modes, every PlayerBase in the scene is adopted and Initialize_RunStart
				// runs whatever the flag is.
				PlayerBase[] players = FindObjectsOfType< PlayerBase >();

				// The descriptions are refilled with one blank entry per player found, and each
				// entry is then overwritten with that player's own description, so the indices
				// match players_.
				players_description_.Clear();
				while( players_description_.Count < players.Length )
				{
					players_description_.Add( new PlayerDescription() );
				}

				for( int i = 0 , player_count = players.Length ; i < player_count ; i++ )
				{
					PlayerBase current_player_script = players[ i ];
					PlayerBase player = current_player_script.GetComponent< PlayerBase >();

					player.Initialize_RunStart( player.pPlayerDescription );

					players_.Add( current_player_script );
					players_description_[ i ].Set( player.pPlayerDescription );
				}
			}
		}

		public List< EntityEnum > GetLastSelectedPlayersEntityEnum()
		{
			List< EntityEnum > entity_enum_list = new List< EntityEnum >();

			// Maps each description, including NO_ONE entries, to an entity enum in the same
			// order.
			for( int i = 0 , player_count = players_description_.Count ; i < player_count ; i++ )
			{
				PlayerCharacterEnum current_player_character_enum = players_description_[ i ].pPlayerCharacterEnum;

				entity_enum_list.Add( current_player_character_enum.GetEntityEnum() );
			}

			return entity_enum_list;
		}

		#endregion

		#region internal objects

		public GameManagerHFSM pGameStateManagerHFSM
		{
			get;
			private set;
		}

		public HomeManagerProxy pHomeManagerProxy
		{
			get;
			private set;
		}

		#endregion

		#region pause functionality

		public bool pIsPaused
		{
			get;
			private set;
		}

		public void SetPauseState( bool is_paused )
		{
			pIsPaused = is_paused;

			if( OnPauseStateChanged != null )
			{
				OnPauseStateChanged( is_paused );
			}
		}

		#endregion
		
		public void SetSelectedCharacter( PlayerCharacterEnum selected_player )
		{
			// Replaces every description with a single P1 entry. Unless an existing player already
			// matches it, the next GetPlayers clears and rebuilds the players.
			pPlayersDescription.Clear();
			pPlayersDescription.Add( new PlayerDescription( PlayerNumberEnum.P1 , selected_player ) );
		}

		#region unity

		private void Awake()
		{
			// Creates the lists and publishes the singleton before other code can reach them.
			// GameManagerHFSM must be on this same object.
			if( target_frame_rate_ != -1 )
			{
				Application.targetFrameRate = target_frame_rate_;
			}

			enemy_corpses_ = new List< EnemyCorpseData >();
			players_ = new List< PlayerBase >();
			pRecentlyEventsReport = new List< ReportItemData >();

			sPrivateSingleton = this;

			pGameStateManagerHFSM = transform.GetComponent< GameManagerHFSM >();
			pHomeManagerProxy = new HomeManagerProxy();
		}

		private UIParliament hud_component_;

		private NarrationManagerComponent narration_manager_;
		private InventoryComponent inventory_component_;

		private void Start()
		{
			// References to other singletons are cached here rather than in Awake. Load relies on
			// inventory_component_ and narration_manager_ being set, and the state machine is
			// initialized before Load runs.
			hud_component_ = UIParliament.sSingleton;
			narration_manager_ = NarrationManagerComponent.sSingleton;
			inventory_component_ = InventoryComponent.sSingleton;

			pGameStateManagerHFSM.InitializeHFSM();
			Load();

			Hermes.sSingleton.RegisterMessageBox( "GameStateManager" , this );
		}

		/// <summary>
		/// Set by a deferred ClearSaveDataGame call and checked on every Update, which then does
		/// the instant clear.
		/// </summary>
		private bool is_going_to_clear_save_;
		private SaveClearMode save_clear_mode_;

		/// <summary>
		/// Update calls left before loading_scene_name_ is loaded; 0 means nothing is pending.
		/// </summary>
		private int to_load_scene_counter_;
		private string loading_scene_name_;
		private Thread level_loading_thread_;

		private void Update()
		{
			if( is_going_to_clear_save_ )
			{
				ClearSaveDataGame( true , save_clear_mode_ );
			}

			if( to_load_scene_counter_ > 0 )
			{
				// Example: with scene_loading_delay_frames_ at 2, LoadScene sets the counter to 2.
				// The first Update drops it to 1, and the second drops it to 0 and loads the
				// scene.
				to_load_scene_counter_--;

				if( to_load_scene_counter_ == 0 )
				{
					SceneManager.LoadScene( loading_scene_name_ );
					loading_scene_name_ = null;
				}
			}
		}

		private void OnApplicationQuit()
		{
			ProfileDataComponent.sSingleton.pStats.SessionFinished();
		}

		#endregion

		#region load and save

		private void Load()
		{
			// Any failure, including a missing file, since FileMode.Open throws
			// FileNotFoundException, is logged and treated as no data. BeginLoading then receives
			// version -1.
			GameManagerSaveData data;
			string full_path = SaveUtility.GetFullPath( kSaveFileName );
			try
			{
				using( FileStream fs = new FileStream( full_path , FileMode.Open ) )
				{
					// The header has to be consumed first so LoadData starts reading at the
					// serialized payload.
					ReadSaveFileHeader( fs );
					SaveUtility.LoadData( fs , out data );

				}
			}
			catch( Exception e )
			{
				StringBuilder sb = new StringBuilder();
				sb.Append( "Loading data from " );
				sb.Append( full_path );
				sb.Append( " faild. Error message : '" );
				sb.Append( e.Message );
				sb.Append( "'" );

				LogUtility.Log( "SaveUtility" , sb.ToString() , LogTypeEnum.Error );

				data = null;
			}

			save_version_manager_component_.BeginLoading( data == null ? -1 : data.pSaveVersion );
			// A ClearAll action throws away the loaded data, so LoadFromSaveData builds defaults.
			// EndLoading runs only after the data has been applied.
			if( save_version_manager_component_.ContainsActionCode( ( int ) PriterixSaveVersionActionEnum.ClearAll ) )
			{
				save_version_manager_component_.ClearRequiredActions();
				data = null;
			}

			LoadFromSaveData( data );
			save_version_manager_component_.EndLoading();
		}

		public void Save()
		{
			GameManagerSaveData data = GetSaveData();
			// WriteSaveFileHeader opens the file with FileMode.Create, which truncates any earlier
			// contents, before SaveData writes the payload under the same name. ReadSaveFileHeader
			// expects this header at the start of the file.
			WriteSaveFileHeader( kSaveFileName );
			SaveUtility.SaveData( kSaveFileName , true , data );
		}

		public void ClearSaveDataEditor()
		{
			SaveUtility.RemoveFile( kSaveFileName );
		}

		public void ClearSaveDataGame( bool instant , SaveClearMode mode )
		{
			// With instant false, this only sets flags, and the next Update calls it again with
			// instant true. The instant path swaps the file, notifies listeners, destroys every
			// DontDestroyComponent object and reloads build index 0.
			if( instant )
			{
				switch( mode )
				{
				case SaveClearMode.Delete:
					SaveUtility.RemoveFile( kSaveFileName );
					break;

				case SaveClearMode.ReplaceWithDefault:
					SaveUtility.ReplaceFile( kDefaultSaveFileName , kSaveFileName );
					break;
				}

				RaiseOnClearingSave();

				//NOTE: Since we don't save DontDestroyComponent's , we need to destory them all so they restart when new game scene is loaded.
				DontDestroyComponent[] ddc = FindObjectsOfType< DontDestroyComponent >();
				for( int i = 0 , ddc_count = ddc.Length ; i < ddc_count ; i++ )
				{
					GameObject.Destroy( ddc[ i ].gameObject );
				}

				SceneManager.LoadScene( 0 );
			}
			else
			{
				is_going_to_clear_save_ = true;
				save_clear_mode_ = mode;
			}
		}

		private void WriteSaveFileHeader( string file_name )
		{
			string save_file_full_path = SaveUtility.GetFullPath( file_name );
			using( FileStream file_stream = new FileStream( save_file_full_path , FileMode.Create ) )
			{
				// BinaryWriter.Write(char[]) writes the characters in its default UTF-8 encoding
				// with no length prefix, followed by one newline character.
				using( BinaryWriter file_reader = new BinaryWriter( file_stream ) )
				{
					//NOTE: This 40-byte chars is git hash key that game version was built on.
					file_reader.Write( git_handle_.GetCurrentCommitHash().ToCharArray() );
					file_reader.Write( '\n' );
				}
			}
		}

		private void ReadSaveFileHeader( FileStream file_stream )
		{
			// The reader is not disposed, because disposing it would close the stream that
			// LoadData reads next. After the rewind, the fixed 40-character header and the newline
			// are read, leaving the stream at the payload.
			BinaryReader file_reader = new BinaryReader( file_stream );
			file_stream.Seek( 0 , SeekOrigin.Begin );

			int header_size = 40;
			char[] data = file_reader.ReadChars( header_size );

			string commit_hash = new string( data );

			file_reader.ReadChar();
		}

		//NOTE: Load initial save data only.
		//			The rest of save data should be loaded from script or the script has to be registed in GameStateManager.
		private GameManagerSaveData CreateInitialSaveData()
		{
			GameManagerSaveData save_data = new GameManagerSaveData();
			return save_data;
		}

		public void LoadFromSaveData( GameManagerSaveData data )
		{
			// A null argument is replaced by a new GameManagerSaveData with no mementos set.
			if( data == null )
			{
				data = CreateInitialSaveData();
			}

			// Each target here is the same one that GetSaveData reads from, so a save followed by
			// a load round-trips these five systems.
			DataMementoBase.ToObject( data.pInventory , inventory_component_ , true );
			DataMementoBase.ToObject( data.pNarrationManager , narration_manager_ , true );
			pHomeManagerProxy.LoadFromSaveData( data.pHomeManager );
			DataMementoBase.ToObject( data.pGameData , ProfileDataComponent.sSingleton , true );
			DataMementoBase.ToObject( data.pMentalTextManager , MentalTextManagerComponent.sSingleton , true );
		}

		public GameManagerSaveData GetSaveData()
		{
			// Only these six members are set; pWorkshopRankList and pPotions keep their defaults.
			return new GameManagerSaveData()
			{
				pSaveVersion = save_version_manager_component_.pCurrentVersion ,
				pInventory = DataMementoBase.FromObject( inventory_component_ , false , true ) ,
				pNarrationManager = DataMementoBase.FromObject( narration_manager_ , false , true ) ,
				pHomeManager = pHomeManagerProxy.GetSaveData() ,
				pGameData = DataMementoBase.FromObject( ProfileDataComponent.sSingleton , false , true ) ,
				pMentalTextManager = DataMementoBase.FromObject( MentalTextManagerComponent.sSingleton , false , true ) ,
			};
		}

		#endregion

		#region scene loading

		public ScenePackage pActiveScenePackage
		{
			get;
			set;
		}

		public void LoadScene( string scene_name )
		{
			// The counter is always overwritten, so a second call during a pending delay replaces
			// the earlier scene name and restarts the count.
			to_load_scene_counter_ = scene_loading_delay_frames_;
			if( to_load_scene_counter_ > 0 )
			{
				loading_scene_name_ = scene_name;
			}
			else
			{
				SceneManager.LoadScene( scene_name );
			}
		}

		#endregion

		#region HFSM calls

		public void HFSMMethod_LoadHome()
		{
			// Releases the players instead of keeping them, hides player HUDs, then loads the home
			// scene, possibly after the frame delay.
			ClearScene( false , false );
			hud_component_.DisableAllPlayerHUDs();
			LoadScene( home_scene_.pSceneName );
		}

		//NOTE: We could use pLevelDesigner to get scene information too. Since we just use SceneLoader , we need to to pass parameters.
		private void ClearScene( bool keep_players , bool load_empty_scene )
		{
			// With keep_players, player objects are only deactivated and stay in players_.
			// Otherwise each one is released and the list is emptied, so the next GetPlayers
			// rebuilds them. Corpse entries, pooled objects and floor data are reset, and
			// GC.Collect forces a full collection.
			RaiseOnClearingScene();

			for( int i = 0 , player_count = players_.Count ; i < player_count ; i++ )
			{
				if( keep_players )
				{
					if( players_[ i ] != null )
					{
						players_[ i ].gameObject.SetActive( false );
					}
				}
				else if( players_[ i ] != null )
				{
					players_[ i ].CleanAndRelease();
				}
			}

			if( keep_players == false )
			{
				players_.Clear();
			}

			pEnemyCorpses.Clear();
			ObjectPool.sSingleton.ReleaseAllPoolableGameObjectsInScene( false );

			if( load_empty_scene ) LoadScene( empty_scene_.pSceneName );

			active_floor_data_ = null;
			GC.Collect();
		}

		public void HFSMMethod_LoadScene( ScenePackage scene_package , bool load_scene_before_setup , bool keep_players_when_loading_scene , SceneSetupDelegate on_scene_setup_done )
		{
			// When true, the current scene is cleared and the package's active level scene is
			// loaded, with floor data taken from a LevelAsset prefab if there is one. When false,
			// the loaded scene is kept, floor data comes from a LevelDesigner found in it, and
			// scene_data is sent as null.
			if( load_scene_before_setup )
			{
				ClearScene( keep_players_when_loading_scene , false );
			}

			SceneData scene_data;
			if( load_scene_before_setup )
			{
				scene_data = scene_package.pActivePlace.pActiveLevelScene;

				LoadScene( scene_data.pScene.pSceneName );

				if( scene_data.pSceneAdditionalPrefab is LevelAsset )
				{
					active_floor_data_ = ( scene_data.pSceneAdditionalPrefab as LevelAsset ).GetFloorData();
				}
			}
			else
			{
				scene_data = null;

				LevelDesigner level_designer = FindObjectOfType< LevelDesigner >();
				if( level_designer != null )
				{
					active_floor_data_ = level_designer.pLevelDesignParameters.pFloorData;
				}
			}

			// The message is delivered at once, even when LoadScene has deferred the scene change.
			// It carries the setup code, package, scene data and callback in that order.
			object[] paramters = { ConstValues.Messaging.SceneSetuper.kSetupScene , scene_package , scene_data , on_scene_setup_done };
			HermesMessage message = new HermesMessage( "LevelGenerator" , paramters );
			Hermes.sSingleton.DeliverMessage( message );
		}

		//NOTE: This method doesn't move player characters to starting location.
		//			Also there is no 'on_setup_done' callback.
		public void HFSMMethod_LoadCustomScene( SceneData scene_data )
		{
			// Players are kept but deactivated.
			ClearScene( true , false );

			LoadScene( scene_data.pScene.pSceneName );

			object[] paramters = { ConstValues.Messaging.SceneSetuper.kSetupScene , null , scene_data , null };
			HermesMessage message = new HermesMessage( "LevelGenerator" , paramters );
			Hermes.sSingleton.DeliverMessage( message );
		}

		#endregion

		#region others

		public void HealAllPlayers( float value )
		{
			// Uses GetPlayers(false), so in GameMode a list that is out of sync is cleared and no
			// player is healed.
			List< PlayerBase > current_players = GetPlayers( false );
			for( int i = 0 , player_count = current_players.Count ; i < player_count ; i++ )
			{
				current_players[ i ].GetComponent< PlayerBase >().pHealth.ChangePointByAmount( value );
			}
		}

		public void EnergyUpAllPlayers( float value )
		{
			List< PlayerBase > current_players = GetPlayers( false );
						
			for( int i = 0 , player_count = current_players.Count ; i < player_count ; i++ )
			{
				current_players[ i ].GetComponent< PlayerBase >().pPlayerEnergyComponent.CheatAddEnergy( value );
			}
		}

		public void SetGodMode( bool god_mode )
		{
			List< PlayerBase > current_players = GetPlayers( false );
			for( int i = 0 , player_count = current_players.Count ; i < player_count ; i++ )
			{
				// God mode works by turning off each player's vulnerability.
				current_players[ i ].pHealth.pIsVulnerable = !god_mode;
			}
		}

		#endregion

		#region IHermesMessageReciever

		/// <summary>
		/// Registered as a receiver in Start, but does nothing with any message.
		/// </summary>
		public void HermesMessageRecieved( HermesMessage message )
		{
		}

		#endregion
	}
}
