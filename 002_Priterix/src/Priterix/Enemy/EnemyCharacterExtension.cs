/*
 * Maps enemy character values to fixed analytic name strings through an extension method, so
 * callers write enemy_type.GetEnemyAnalyticName().
 */
namespace Priterix.Enemy {

	public static class EnemyCharacterExtension {
		/// <summary>
		/// Each handled value returns its member name as text; any value without a case, including
		/// newly added enum members, throws, so a new enemy type needs a matching case here.
		/// </summary>
		public static string GetEnemyAnalyticName(this EnemyCharacterEnum enemy_type) {
			switch (enemy_type) {
				case EnemyCharacterEnum.DarkClaw:
					return "DarkClaw";
				case EnemyCharacterEnum.Bat:
					return "Bat";
				case EnemyCharacterEnum.ArcherGoblin:
					return "ArcherGoblin";
				case EnemyCharacterEnum.MasherGoblin:
					return "MasherGoblin";
				case EnemyCharacterEnum.Skeleton:
					return "Skeleton";
				case EnemyCharacterEnum.DarkShaman:
					return "DarkShaman";
				case EnemyCharacterEnum.DarkWizard:
					return "DarkWizard";
				case EnemyCharacterEnum.SpiderQueen:
					return "SpiderQueen";
				case EnemyCharacterEnum.GreenSpider:
					return "GreenSpider";
				case EnemyCharacterEnum.RedSpider:
					return "RedSpider";
				case EnemyCharacterEnum.GoblinQueen:
					return "GoblinQueen";
				default:
					throw new System.Exception("'" + enemy_type + "' index isn't implemented! talk to jdoe before implementing it");
			}
		}
	}
}
