/*
 * Event codes that HFSMProceduralEvent pushes into its event HFSM when SollaDor notifies it, and
 * that the event's states push to go on (NextState). The values are the raw codes of the generated
 * procedural event HFSMs: each state goes on to the next one on 0; PetFindingHFSM leaves its fight
 * for the level search on 1 to 5 (the level ends one way or another) and adds the wolf nest on 7
 * (home entities loading); UnchainingSlavesHFSM fails on 3 (the level is unloaded).
 */
namespace Priterix.SollaDor
{
	public static class EventCodeEnum
	{
		#region Constants

		public const int NextState = 0;
		public const int LevelFinished = 1;
		public const int PlayerDied = 2;
		public const int UnloadingLevel = 3;
		public const int PlaceLevelsFinished = 4;
		public const int EnteringHomeInitialState = 5;
		public const int BeforeLoadingHome = 6;
		public const int LoadingHomeEntities = 7;

		#endregion
	}
}
