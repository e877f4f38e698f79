/*
 * Maps FMOD Studio paths to C# constants so gameplay code can name a sound by a compile-checked
 * identifier instead of typing the path by hand. Six mixer snapshots ("snapshot:/" prefix) sit on
 * the outer class. Every event ("event:/" prefix) sits in nested classes whose chain of names
 * follows the folders of its path, so Characters.Enemies.Bat.Hit holds
 * "event:/Characters/Enemies/Bat/Hit". No type here has methods or instance state, so no calls
 * need to happen in any order. Because the values are const, they are compiled into each caller,
 * and editing a string changes every use on the next build.
 */
using UnityEngine;

public class FMODEvents
{
	/// <summary>
	/// Snapshots are addressed through the same path lookup as events but use the "snapshot:/"
	/// prefix, so each of these strings only resolves against a snapshot in the loaded banks. The
	/// lookup compares the whole string, so spaces and capitals inside the quotes must match the
	/// FMOD Studio project exactly. The C# identifier only has to be a legal name: "Level Up"
	/// becomes Level_Up.
	/// </summary>
	public const string Level_Up = "snapshot:/Level Up";
	/// <summary>
	/// This snapshot is a different value from UI.Pause further down. FMODEvents.Pause gives
	/// "snapshot:/Pause" and FMODEvents.UI.Pause gives "event:/UI/Pause", so the qualifier decides
	/// which kind of object is addressed.
	/// </summary>
	public const string Pause = "snapshot:/Pause";
	public const string Room = "snapshot:/Room";
	/// <summary>
	/// Characters.Players.Common also holds Death and Death_Snapshot, and several enemy classes
	/// hold their own Death. Code inside a nested class that writes an unqualified Death gets that
	/// class's member, not this snapshot. Outside code must write FMODEvents.Death to reach this
	/// one.
	/// </summary>
	public const string Death = "snapshot:/Death";
	public const string KevinVanish = "snapshot:/KevinVanish";
	/// <summary>
	/// The identifier swaps each space in the path for an underscore, and the path is otherwise
	/// kept as written. That one conversion accounts for nearly every constant name in the file.
	/// </summary>
	public const string Tutorial_Loop_Decreaser = "snapshot:/Tutorial Loop Decreaser";

	/// <summary>
	/// Holds only nested classes, so no path ends directly at "event:/Characters". Each level of
	/// nesting adds one folder to the path. Enemies.Bat.Fly adds "Enemies/", then "Bat/", then
	/// "Fly", which gives "event:/Characters/Enemies/Bat/Fly".
	/// </summary>
	public class Characters
	{

		/// <summary>
		/// Five constants sit directly in the Enemies folder, and each enemy type that has its own
		/// sounds gets a nested class. An enemy with no class of its own can only use these shared
		/// paths.
		/// </summary>
		public class Enemies
		{
			/// <summary>
			/// Two named hit variants sit beside the generic Common_Hit in the same folder. Nothing
			/// here links an enemy type to one of them, so each caller picks which string it
			/// passes.
			/// </summary>
			public const string Linda_Common_Hit = "event:/Characters/Enemies/Linda Common Hit";
			public const string Common_Hit = "event:/Characters/Enemies/Common Hit";
			public const string John_Common_Hit = "event:/Characters/Enemies/John Common Hit";
			/// <summary>
			/// General_Spawn and Dark_Corpse_Spawn are the only spawn paths at this level.
			/// Spider_Queen and Baby_Scorpion declare their own Spawn constants further down.
			/// </summary>
			public const string General_Spawn = "event:/Characters/Enemies/General Spawn";
			public const string Dark_Corpse_Spawn = "event:/Characters/Enemies/Dark Corpse Spawn";

			/// <summary>
			/// The path segments AttackStart and AttackLoop contain no space, so these identifiers
			/// have no underscore. This differs from the Attack_Start style used elsewhere.
			/// </summary>
			public class Dark_Wizard
			{
				/// <summary>
				/// Start and loop paths are only paired by name. Nothing in this class makes a
				/// caller play AttackStart before AttackLoop, or stop a loop it has started.
				/// </summary>
				public const string AttackStart = "event:/Characters/Enemies/Dark Wizard/AttackStart";
				public const string AttackLoop = "event:/Characters/Enemies/Dark Wizard/AttackLoop";
				public const string CorruptionArea = "event:/Characters/Enemies/Dark Wizard/CorruptionArea";
			}
			/// <summary>
			/// Bat.Death and the outer snapshot FMODEvents.Death have the same short name but
			/// different values. The nesting keeps the two apart at compile time without any
			/// renaming.
			/// </summary>
			public class Bat
			{
				public const string Fly = "event:/Characters/Enemies/Bat/Fly";
				public const string Hit = "event:/Characters/Enemies/Bat/Hit";
				public const string Death = "event:/Characters/Enemies/Bat/Death";
				public const string Attack = "event:/Characters/Enemies/Bat/Attack";
			}
			/// <summary>
			/// Only two paths exist for this enemy. Any other moment in its behaviour has no
			/// dedicated constant here and would need a shared Enemies path.
			/// </summary>
			public class Chainball
			{
				public const string Active = "event:/Characters/Enemies/Chainball/Active";
				public const string Hit = "event:/Characters/Enemies/Chainball/Hit";
			}
			/// <summary>
			/// Holds three abilities with several phases each: Electrified Spark (start loop,
			/// blast), Laser (start, loop), Poison Area (start, loop, end) and Ice Shard (pre
			/// blast, blast). Declaration order is not phase order; Poison_Area_End is declared
			/// before Poison_Area_Start.
			/// </summary>
			public class Champion
			{
				public const string Electrified_Spark_Start_Loop = "event:/Characters/Enemies/Champion/Electrified Spark Start Loop";
				public const string Electrified_Spark_Blast = "event:/Characters/Enemies/Champion/Electrified Spark Blast";
				public const string Laser_Start = "event:/Characters/Enemies/Champion/Laser Start";
				public const string Poison_Area_End = "event:/Characters/Enemies/Champion/Poison Area End";
				public const string Poison_Area_Loop = "event:/Characters/Enemies/Champion/Poison Area Loop";
				public const string Ice_Shard_Blast = "event:/Characters/Enemies/Champion/Ice Shard Blast";
				public const string Laser_Loop = "event:/Characters/Enemies/Champion/Laser Loop";
				public const string Ice_Shard_Pre_Blast = "event:/Characters/Enemies/Champion/Ice Shard Pre Blast";
				public const string Poison_Area_Start = "event:/Characters/Enemies/Champion/Poison Area Start";
			}
			/// <summary>
			/// Nine constants cover three tiers (Son, Father, GrandSon), and each tier has
			/// Jump_Start, Jump_Stop and Death. The tier name is part of each identifier, so a
			/// caller that handles every tier must map the tier to the constant itself.
			/// </summary>
			public class Jelly_Family
			{
				public const string Son_Jump_Start = "event:/Characters/Enemies/Jelly Family/Son Jump Start";
				public const string Son_Jump_Stop = "event:/Characters/Enemies/Jelly Family/Son Jump Stop";
				public const string Father_Jump_Stop = "event:/Characters/Enemies/Jelly Family/Father Jump Stop";
				public const string Father_Jump_Start = "event:/Characters/Enemies/Jelly Family/Father Jump Start";
				public const string GrandSon_Jump_Start = "event:/Characters/Enemies/Jelly Family/GrandSon Jump Start";
				public const string Father_Death = "event:/Characters/Enemies/Jelly Family/Father Death";
				public const string GrandSon_Death = "event:/Characters/Enemies/Jelly Family/GrandSon Death";
				public const string Son_Death = "event:/Characters/Enemies/Jelly Family/Son Death";
				public const string GrandSon_Jump_Stop = "event:/Characters/Enemies/Jelly Family/GrandSon Jump Stop";
			}
			/// <summary>
			/// Move and Charge_Move are separate paths, so ordinary walking and the charge run can
			/// sound different. Charge_Start marks the beginning of the charge.
			/// </summary>
			public class Charger
			{
				public const string Move = "event:/Characters/Enemies/Charger/Move";
				public const string Charge_Move = "event:/Characters/Enemies/Charger/Charge Move";
				public const string Charge_Start = "event:/Characters/Enemies/Charger/Charge Start";
			}
			/// <summary>
			/// These identifiers repeat the class name because the path segments do ("Dark Worm
			/// Move"). The full reference is therefore Dark_Worm.Dark_Worm_Move.
			/// </summary>
			public class Dark_Worm
			{
				public const string Dark_Worm_Move = "event:/Characters/Enemies/Dark Worm/Dark Worm Move";
				public const string Dark_Worm_Death = "event:/Characters/Enemies/Dark Worm/Dark Worm Death";
			}
			/// <summary>
			/// Attack_Start and Attack are separate, so a wind-up can be played before the attack
			/// itself. Sleep is the only idle-state path in the enemy set.
			/// </summary>
			public class Kamikaze
			{
				public const string Sleep = "event:/Characters/Enemies/Kamikaze/Sleep";
				public const string Move = "event:/Characters/Enemies/Kamikaze/Move";
				public const string Attack = "event:/Characters/Enemies/Kamikaze/Attack";
				public const string Attack_Start = "event:/Characters/Enemies/Kamikaze/Attack Start";
			}
			/// <summary>
			/// In the path, the class name becomes the folder "Vomitter Goblin", with the space
			/// restored. It is a separate folder from the Goblin and MasherGoblin classes.
			/// </summary>
			public class Vomitter_Goblin
			{
				public const string Attack = "event:/Characters/Enemies/Vomitter Goblin/Attack";
				public const string Death = "event:/Characters/Enemies/Vomitter Goblin/Death";
				public const string Hit = "event:/Characters/Enemies/Vomitter Goblin/Hit";
			}
			/// <summary>
			/// Resurrect is the only revival sound among the enemies. Nothing here ties it to
			/// Dark_Corpse_Spawn at the Enemies level.
			/// </summary>
			public class Dark_Shaman
			{
				public const string Resurrect = "event:/Characters/Enemies/Dark Shaman/Resurrect";
				public const string Death = "event:/Characters/Enemies/Dark Shaman/Death";
				public const string Attack = "event:/Characters/Enemies/Dark Shaman/Attack";
			}
			/// <summary>
			/// Spawn, Move and Attack live under this class. Baby_Scorpion and Green_Spider keep
			/// their own folders.
			/// </summary>
			public class Spider_Queen
			{
				public const string Spawn = "event:/Characters/Enemies/Spider Queen/Spawn";
				public const string Move = "event:/Characters/Enemies/Spider Queen/Move";
				public const string Attack = "event:/Characters/Enemies/Spider Queen/Attack";
			}
			/// <summary>
			/// Holds the common Attack, Hit and Death set, as used by several other enemy classes.
			/// Each set resolves to a different folder even though the member names are the same.
			/// </summary>
			public class Skeleton
			{
				public const string Attack = "event:/Characters/Enemies/Skeleton/Attack";
				public const string Hit = "event:/Characters/Enemies/Skeleton/Hit";
				public const string Death = "event:/Characters/Enemies/Skeleton/Death";
			}
			/// <summary>
			/// Range_Attack_Start and Range_Attack_Shoot split the ranged attack into a wind-up and
			/// a release. Shoot is declared first, so declaration order again says nothing about
			/// play order.
			/// </summary>
			public class Spear_Soldier
			{
				public const string Melee_Attack = "event:/Characters/Enemies/Spear Soldier/Melee Attack";
				public const string Range_Attack_Shoot = "event:/Characters/Enemies/Spear Soldier/Range Attack Shoot";
				public const string Range_Attack_Start = "event:/Characters/Enemies/Spear Soldier/Range Attack Start";
			}
			/// <summary>
			/// The folder is "MasherGoblin" with no space, unlike "Vomitter Goblin". The class name
			/// copies the path segment as it stands.
			/// </summary>
			public class MasherGoblin
			{
				public const string Walk = "event:/Characters/Enemies/MasherGoblin/Walk";
				public const string Pre_Attack = "event:/Characters/Enemies/MasherGoblin/Pre Attack";
				public const string Hit = "event:/Characters/Enemies/MasherGoblin/Hit";
				public const string Attack = "event:/Characters/Enemies/MasherGoblin/Attack";
			}
			/// <summary>
			/// Pre_Attack then Attack follows the wind-up pattern of other enemies, but only the
			/// names imply that sequence.
			/// </summary>
			public class Fire_Breather
			{
				public const string Hit = "event:/Characters/Enemies/Fire Breather/Hit";
				public const string Pre_Attack = "event:/Characters/Enemies/Fire Breather/Pre Attack";
				public const string Attack = "event:/Characters/Enemies/Fire Breather/Attack";
				public const string Move = "event:/Characters/Enemies/Fire Breather/Move";
			}
			/// <summary>
			/// Holds no constants of its own, only one nested class per boss. Each boss path
			/// therefore runs through "event:/Characters/Enemies/Boss/".
			/// </summary>
			public class Boss
			{

				/// <summary>
				/// Covers intro, walk, a charge (Charge_Alert then Charge_Run), a two-part attack
				/// (Attack_Start, Attack_Finish), Fist_Attack and Death. The phase names are the
				/// only order the file gives.
				/// </summary>
				public class Goblin_King
				{
					public const string Death = "event:/Characters/Enemies/Boss/Goblin King/Death";
					public const string Attack_Start = "event:/Characters/Enemies/Boss/Goblin King/Attack Start";
					public const string Introduction = "event:/Characters/Enemies/Boss/Goblin King/Introduction";
					public const string Charge_Alert = "event:/Characters/Enemies/Boss/Goblin King/Charge Alert";
					public const string Walk = "event:/Characters/Enemies/Boss/Goblin King/Walk";
					public const string Attack_Finish = "event:/Characters/Enemies/Boss/Goblin King/Attack Finish";
					public const string Charge_Run = "event:/Characters/Enemies/Boss/Goblin King/Charge Run";
					public const string Fist_Attack = "event:/Characters/Enemies/Boss/Goblin King/Fist Attack";
				}
				/// <summary>
				/// Every identifier here repeats the class name as a prefix, because every path
				/// segment does. Two ambience paths exist, Nohar_Ambience and
				/// Nohar_Platform_Ambience, and the introduction is split into a cutscene path and
				/// an SFX path.
				/// </summary>
				public class Nohar
				{
					public const string Nohar_PreStun = "event:/Characters/Enemies/Boss/Nohar/Nohar PreStun";
					public const string Nohar_Stun = "event:/Characters/Enemies/Boss/Nohar/Nohar Stun";
					public const string Nohar_Ray_To_Normal = "event:/Characters/Enemies/Boss/Nohar/Nohar Ray To Normal";
					public const string Nohar_PreRay = "event:/Characters/Enemies/Boss/Nohar/Nohar PreRay";
					public const string Nohar_Death = "event:/Characters/Enemies/Boss/Nohar/Nohar Death";
					public const string Nohar_Attack = "event:/Characters/Enemies/Boss/Nohar/Nohar Attack";
					public const string Nohar_Range_Vocal = "event:/Characters/Enemies/Boss/Nohar/Nohar Range Vocal";
					public const string Nohar_Shootable = "event:/Characters/Enemies/Boss/Nohar/Nohar Shootable";
					public const string Nohar_Introduction_Cutscene = "event:/Characters/Enemies/Boss/Nohar/Nohar Introduction Cutscene";
					public const string Nohar_Introduction_SFX = "event:/Characters/Enemies/Boss/Nohar/Nohar Introduction SFX";
					public const string Nohar_Particles = "event:/Characters/Enemies/Boss/Nohar/Nohar Particles";
					public const string Nohar_Platform_Stairway = "event:/Characters/Enemies/Boss/Nohar/Nohar Platform Stairway";
					public const string Nohar_Ambience = "event:/Characters/Enemies/Boss/Nohar/Nohar Ambience";
					public const string Nohar_Corruption_Cleanse = "event:/Characters/Enemies/Boss/Nohar/Nohar Corruption Cleanse";
					public const string Nohar_Platform_Ambience = "event:/Characters/Enemies/Boss/Nohar/Nohar Platform Ambience";
				}
				/// <summary>
				/// All members but one carry the Scorpion_King_ prefix. Egg_Break has none because
				/// its path segment is just "Egg Break", so it is referenced as
				/// Scorpion_King.Egg_Break.
				/// </summary>
				public class Scorpion_King
				{
					public const string Scorpion_King_Appearing_Attack = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Appearing Attack";
					public const string Scorpion_King_Disappearing = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Disappearing";
					public const string Scorpion_King_Attack_Start = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Attack Start";
					public const string Scorpion_King_Poison_Shot_Start = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Poison Shot Start";
					public const string Scorpion_King_Poison_Shot = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Poison Shot";
					public const string Scorpion_King_Normal_Appear = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Normal Appear";
					public const string Scorpion_King_Ground_Move = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Ground Move";
					public const string Scorpion_King_Egg_Throw = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Egg Throw";
					public const string Scorpion_King_Stinger_Attack_Start = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Stinger Attack Start";
					public const string Scorpion_King_Stinger_Solo = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Stinger Solo";
					public const string Egg_Break = "event:/Characters/Enemies/Boss/Scorpion King/Egg Break";
					public const string Scorpion_King_Summoning_Rise = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Summoning Rise";
					public const string Scorpion_King_Hit_Voice = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Hit Voice";
					public const string Scorpion_King_Die = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Die";
					public const string Scorpion_King_Opening = "event:/Characters/Enemies/Boss/Scorpion King/Scorpion King Opening";
				}
			}
			/// <summary>
			/// The set is mixed: Goblin_Pre_Attack and Goblin_Knife_Moving repeat the class name,
			/// while Move, Attack, Hit and Death do not. Each identifier follows its own path
			/// segment.
			/// </summary>
			public class Goblin
			{
				public const string Move = "event:/Characters/Enemies/Goblin/Move";
				public const string Attack = "event:/Characters/Enemies/Goblin/Attack";
				public const string Hit = "event:/Characters/Enemies/Goblin/Hit";
				public const string Goblin_Pre_Attack = "event:/Characters/Enemies/Goblin/Goblin Pre Attack";
				public const string Goblin_Knife_Moving = "event:/Characters/Enemies/Goblin/Goblin Knife Moving";
				public const string Death = "event:/Characters/Enemies/Goblin/Death";
			}
			/// <summary>
			/// Only Death and Shoot exist here. There is no hit path for this enemy in this class.
			/// </summary>
			public class Green_Spider
			{
				public const string Death = "event:/Characters/Enemies/Green Spider/Death";
				public const string Shoot = "event:/Characters/Enemies/Green Spider/Shoot";
			}
			/// <summary>
			/// Both identifiers carry the Red_Spider_ prefix from their paths. Green_Spider's
			/// members do not, so the two spider classes are spelled differently in calls.
			/// </summary>
			public class Red_Spider
			{
				public const string Red_Spider_Attack = "event:/Characters/Enemies/Red Spider/Red Spider Attack";
				public const string Red_Spider_Death = "event:/Characters/Enemies/Red Spider/Red Spider Death";
			}
			/// <summary>
			/// Holds the fullest non-boss set: Walk, Pre_Attack, Attack, Hit and Death.
			/// </summary>
			public class Dark_Claw
			{
				public const string Walk = "event:/Characters/Enemies/Dark Claw/Walk";
				public const string Attack = "event:/Characters/Enemies/Dark Claw/Attack";
				public const string Death = "event:/Characters/Enemies/Dark Claw/Death";
				public const string Hit = "event:/Characters/Enemies/Dark Claw/Hit";
				public const string Pre_Attack = "event:/Characters/Enemies/Dark Claw/Pre Attack";
			}
			/// <summary>
			/// Appearing and Disappearing are separate paths, so the two ends of a vanish can
			/// differ in sound.
			/// </summary>
			public class Ghost
			{
				public const string Attack = "event:/Characters/Enemies/Ghost/Attack";
				public const string Disappearing = "event:/Characters/Enemies/Ghost/Disappearing";
				public const string Appearing = "event:/Characters/Enemies/Ghost/Appearing";
			}
			/// <summary>
			/// Pre_Attack and Shoot only; the class holds no hit or death path.
			/// </summary>
			public class Ice_Mage
			{
				public const string Pre_Attack = "event:/Characters/Enemies/Ice Mage/Pre Attack";
				public const string Shoot = "event:/Characters/Enemies/Ice Mage/Shoot";
			}
			public class Mummy
			{
				public const string Attack = "event:/Characters/Enemies/Mummy/Attack";
				public const string Death = "event:/Characters/Enemies/Mummy/Death";
			}
			/// <summary>
			/// These members repeat the class name in full. They are in a folder separate from the
			/// Scorpion_King boss, whose Egg_Break and Summoning_Rise paths are not linked to them
			/// here.
			/// </summary>
			public class Baby_Scorpion
			{
				public const string Baby_Scorpion_Running = "event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Running";
				public const string Baby_Scorpion_Attack = "event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Attack";
				public const string Baby_Scorpion_Spawn = "event:/Characters/Enemies/Baby Scorpion/Baby Scorpion Spawn";
			}
			/// <summary>
			/// Looking_to_dig and Crawl_to_looking keep the lowercase "to" and "dig" from their
			/// path segments. The identifier casing copies the path rather than following one
			/// style.
			/// </summary>
			public class Crawler
			{
				public const string Attack = "event:/Characters/Enemies/Crawler/Attack";
				public const string Hit = "event:/Characters/Enemies/Crawler/Hit";
				public const string Death = "event:/Characters/Enemies/Crawler/Death";
				public const string Digging = "event:/Characters/Enemies/Crawler/Digging";
				public const string Looking_to_dig = "event:/Characters/Enemies/Crawler/Looking to dig";
				public const string Crawl_to_looking = "event:/Characters/Enemies/Crawler/Crawl to looking";
			}
		}

		/// <summary>
		/// One class per player character plus a shared Common class. A sound that all characters
		/// share belongs in Common, not repeated in each Player_ class.
		/// </summary>
		public class Players
		{

			/// <summary>
			/// The folder is "Player 01", with the leading zero kept. Player_02 and Player_03
			/// follow the same two-digit form.
			/// </summary>
			public class Player_01
			{
				public const string Attack = "event:/Characters/Players/Player 01/Attack";
				/// <summary>
				/// Shield_Hit, Shield_Slam, Shield_Grab and Shield_Dash are separate paths, so each
				/// shield action can be triggered on its own.
				/// </summary>
				public const string Shield_Hit = "event:/Characters/Players/Player 01/Shield Hit";
				public const string Sword_Wave = "event:/Characters/Players/Player 01/Sword Wave";
				public const string Secondary_Attack = "event:/Characters/Players/Player 01/Secondary Attack";
				public const string Shield_Slam = "event:/Characters/Players/Player 01/Shield Slam";
				public const string Secondary_Pre_Attack = "event:/Characters/Players/Player 01/Secondary Pre Attack";
				public const string Shield_Grab = "event:/Characters/Players/Player 01/Shield Grab";
				public const string Step = "event:/Characters/Players/Player 01/Step";
				public const string Shield_Dash = "event:/Characters/Players/Player 01/Shield Dash";
				public const string Hit = "event:/Characters/Players/Player 01/Hit";
				/// <summary>
				/// Items.Divine_Relics.Sword_Fall has the same short name but resolves to
				/// "event:/Items/Divine Relics/Sword Fall". The qualifier decides which one a
				/// caller plays.
				/// </summary>
				public const string Sword_Fall = "event:/Characters/Players/Player 01/Sword Fall";
			}
			/// <summary>
			/// Holds status and lifecycle sounds shared by all player classes, so none of Player_01
			/// to Player_03 declares its own Death, Low_HP or Level_Up.
			/// </summary>
			public class Common
			{
				public const string Death = "event:/Characters/Players/Common/Death";
				public const string Low_Mana = "event:/Characters/Players/Common/Low Mana";
				/// <summary>
				/// This is an event, separate from the outer snapshot FMODEvents.Level_Up
				/// ("snapshot:/Level Up"). Playing one does not involve the other unless a caller
				/// does both.
				/// </summary>
				public const string Level_Up = "event:/Characters/Players/Common/Level Up";
				public const string Freeze_Effect = "event:/Characters/Players/Common/Freeze Effect";
				public const string Low_HP = "event:/Characters/Players/Common/Low HP";
				/// <summary>
				/// Despite its name, this string has the "event:/" prefix, so it resolves as an
				/// event under Characters/Players/Common. It is not one of the snapshots on the
				/// outer class.
				/// </summary>
				public const string Death_Snapshot = "event:/Characters/Players/Common/Death Snapshot";
			}
			/// <summary>
			/// Rain_Of_Arrow_Start and Rain_Of_Arrow split the ability into two paths, and
			/// Explosive_Arrow and Explosive_Arrow_Impact separate the shot from its hit.
			/// </summary>
			public class Player_02
			{
				public const string Trap = "event:/Characters/Players/Player 02/Trap";
				public const string Rain_Of_Arrow_Start = "event:/Characters/Players/Player 02/Rain Of Arrow Start";
				public const string Explosive_Arrow_Impact = "event:/Characters/Players/Player 02/Explosive Arrow Impact";
				public const string Attack = "event:/Characters/Players/Player 02/Attack";
				public const string Focus_Activation = "event:/Characters/Players/Player 02/Focus Activation";
				public const string Hit = "event:/Characters/Players/Player 02/Hit";
				public const string Rain_Of_Arrow = "event:/Characters/Players/Player 02/Rain Of Arrow";
				public const string Step = "event:/Characters/Players/Player 02/Step";
				public const string Explosive_Arrow = "event:/Characters/Players/Player 02/Explosive Arrow";
			}
			/// <summary>
			/// Vanish here is an event under this player's folder. The outer class also has a
			/// vanish snapshot with a different name, and nothing here connects the two.
			/// </summary>
			public class Player_03
			{
				public const string Shadow_Dance = "event:/Characters/Players/Player 03/Shadow Dance";
				public const string Hit = "event:/Characters/Players/Player 03/Hit";
				public const string Execute = "event:/Characters/Players/Player 03/Execute";
				public const string Step = "event:/Characters/Players/Player 03/Step";
				public const string Roll = "event:/Characters/Players/Player 03/Roll";
				public const string Attack = "event:/Characters/Players/Player 03/Attack";
				public const string Secondary_Attack = "event:/Characters/Players/Player 03/Secondary Attack";
				public const string Vanish = "event:/Characters/Players/Player 03/Vanish";
			}
		}
	}

	/// <summary>
	/// Item_Grab sits directly in the Items folder. The nested classes add the relic and loot
	/// subfolders.
	/// </summary>
	public class Items
	{
		public const string Item_Grab = "event:/Items/Item Grab";

		public class Divine_Relics
		{
			public const string Electric_Shock = "event:/Items/Divine Relics/Electric Shock";
			public const string Sword_Fall = "event:/Items/Divine Relics/Sword Fall";
		}
		/// <summary>
		/// Items.Loot and Objects.Loot are two classes with the same name in different parents.
		/// Items.Loot.Common_Drop resolves under "event:/Items/Loot/", while
		/// Objects.Loot.Medium_Coin resolves under "event:/Objects/Loot/".
		/// </summary>
		public class Loot
		{
			public const string Common_Part_Grab = "event:/Items/Loot/Common Part Grab";
			/// <summary>
			/// Shrine_Loop and Shrine_Collect are separate paths. The loop can run while a shrine
			/// is present and Collect can play when it is taken, but that pairing is only implied
			/// by the names.
			/// </summary>
			public const string Shrine_Loop = "event:/Items/Loot/Shrine Loop";
			public const string Souls_Collect = "event:/Items/Loot/Souls Collect";
			public const string Rare_Part_Grab = "event:/Items/Loot/Rare Part Grab";
			public const string Interact = "event:/Items/Loot/Interact";
			public const string Shrine_Collect = "event:/Items/Loot/Shrine Collect";
			public const string Rune_Collect = "event:/Items/Loot/Rune Collect";
			public const string Common_Drop = "event:/Items/Loot/Common Drop";
			public const string Small_Chest_Open = "event:/Items/Loot/Small Chest Open";
			public const string Greater_Chest_Open = "event:/Items/Loot/Greater Chest Open";
			public const string Schematic_Grab = "event:/Items/Loot/Schematic Grab";
		}
	}

	/// <summary>
	/// Holds only nested classes: one per area or context, each with the music and ambience paths
	/// for that place.
	/// </summary>
	public class Musics
	{

		/// <summary>
		/// The transition SFX exist in both directions, Home_to_Den_SFX and Den_to_Home_SFX, with
		/// lowercase "to" kept from the path.
		/// </summary>
		public class Den
		{
			public const string Den_Music = "event:/Musics/Den/Den Music";
			public const string Home_to_Den_SFX = "event:/Musics/Den/Home to Den SFX";
			public const string Den_to_Home_SFX = "event:/Musics/Den/Den to Home SFX";
		}
		public class Magma
		{
			public const string Magma_Music = "event:/Musics/Magma/Magma Music";
		}
		/// <summary>
		/// Day_Ambient and Night_Ambient are separate events, so a caller picks one for the time of
		/// day. Menu_Music is a third, independent path.
		/// </summary>
		public class Menu
		{
			public const string Menu_Music = "event:/Musics/Menu/Menu Music";
			public const string Day_Ambient = "event:/Musics/Menu/Day Ambient";
			public const string Night_Ambient = "event:/Musics/Menu/Night Ambient";
		}
		/// <summary>
		/// The class name, the identifier and the path all use the spelling "Forrest". The lookup
		/// matches the string exactly, so the value must keep the spelling used in the FMOD Studio
		/// project.
		/// </summary>
		public class Forrest
		{
			public const string Forrest_Music = "event:/Musics/Forrest/Forrest Music";
		}
		public class Frozen
		{
			public const string Frozen_Music = "event:/Musics/Frozen/Frozen Music";
		}
		public class Morta
		{
			public const string Morta_Music = "event:/Musics/Morta/Morta Music";
		}
		/// <summary>
		/// This class holds the area's temple music, ambience and boss track.
		/// Story.Main.Tutorial.SFX.Wind is a separate constant with a separate path.
		/// </summary>
		public class Wind
		{
			public const string Wind_Temple_Music = "event:/Musics/Wind/Wind Temple Music";
			public const string Wind_Ambient = "event:/Musics/Wind/Wind Ambient";
			public const string Wind_Boss = "event:/Musics/Wind/Wind Boss";
		}
		/// <summary>
		/// The folder segment is "Special room", with a lowercase r. The class name keeps that
		/// casing.
		/// </summary>
		public class Special_room
		{
			public const string Mysterious_Room = "event:/Musics/Special room/Mysterious Room";
			public const string Divine_Relic_Room = "event:/Musics/Special room/Divine Relic Room";
			public const string Shop_Room_Music = "event:/Musics/Special room/Shop Room Music";
		}
		/// <summary>
		/// Three classes are named Cave: this one, Objects.Destructibles.Cave and
		/// Objects.Doors.Cave. Each resolves under its own parent folder, so callers must qualify.
		/// </summary>
		public class Cave
		{
			public const string Cave_Music = "event:/Musics/Cave/Cave Music";
			public const string Cave_Boss_Music = "event:/Musics/Cave/Cave Boss Music";
			public const string Cave_Ambient = "event:/Musics/Cave/Cave Ambient";
		}
		/// <summary>
		/// Three mood variants of the home music. Choosing one is left to the caller, since nothing
		/// here maps a state to a path.
		/// </summary>
		public class Home
		{
			public const string Sad_Mood = "event:/Musics/Home/Sad Mood";
			public const string Normal_Mood = "event:/Musics/Home/Normal Mood";
			public const string Happy_Mood = "event:/Musics/Home/Happy Mood";
		}
	}

	/// <summary>
	/// Holds only nested classes: one for each in-run event that has its own sounds.
	/// </summary>
	public class In_Run_Events
	{

		public class Summoning_Ritual
		{
			public const string Summoning_Loop = "event:/In Run Events/Summoning Ritual/Summoning Loop";
		}
		/// <summary>
		/// The segment "Openning" is kept as spelled in the path. Reward_Get and Reward_Loop give
		/// the reward moment and its sustained state separate paths.
		/// </summary>
		public class Lady_And_Tiger
		{
			public const string Reward_Get = "event:/In Run Events/Lady And Tiger/Reward Get";
			public const string Openning = "event:/In Run Events/Lady And Tiger/Openning";
			public const string Rock_Button = "event:/In Run Events/Lady And Tiger/Rock Button";
			public const string Reward_Loop = "event:/In Run Events/Lady And Tiger/Reward Loop";
			public const string Negative = "event:/In Run Events/Lady And Tiger/Negative";
		}
		/// <summary>
		/// Finding and Found are separate paths, as the names suggest, but nothing here orders
		/// them.
		/// </summary>
		public class Balagoo
		{
			public const string Balagoo_Found = "event:/In Run Events/Balagoo/Balagoo Found";
			public const string Balagoo_Finding = "event:/In Run Events/Balagoo/Balagoo Finding";
		}
	}

	/// <summary>
	/// Story audio splits into idle activity loops (Idle), scripted main-story sequences (Main) and
	/// repeatable event sequences (Procedural_Events).
	/// </summary>
	public class Story
	{

		/// <summary>
		/// One class per character, each holding only that character's idle activity sounds.
		/// </summary>
		public class Idle
		{

			public class Mary
			{
				public const string Dishwashing = "event:/Story/Idle/Mary/Dishwashing";
			}
			public class John
			{
				public const string Read = "event:/Story/Idle/John/Read";
				public const string Smoke = "event:/Story/Idle/John/Smoke";
			}
			public class Kevin
			{
				public const string Plant = "event:/Story/Idle/Kevin/Plant";
				public const string Water_Pour = "event:/Story/Idle/Kevin/Water Pour";
			}
		}
		/// <summary>
		/// Holds story sections as nested classes. Only Den_Opening and Openning also carry
		/// constants of their own beside their nested classes.
		/// </summary>
		public class Main
		{

			/// <summary>
			/// Narration and music for the same scene are separate paths, such as
			/// Festival_Narration and Festival_Music, so a caller starts each one itself.
			/// </summary>
			public class Node_01
			{
				public const string Wind_Openning_Narrations = "event:/Story/Main/Node 01/Wind Openning Narrations";
				public const string Wind_Openning_Music = "event:/Story/Main/Node 01/Wind Openning Music";
				public const string River_Cutscene = "event:/Story/Main/Node 01/River Cutscene";
				public const string Festival_Music = "event:/Story/Main/Node 01/Festival Music";
				public const string Wind_Finish_Music = "event:/Story/Main/Node 01/Wind Finish Music";
				public const string Home_Gathering_Narration = "event:/Story/Main/Node 01/Home Gathering Narration";
				public const string Home_Gathering_Music = "event:/Story/Main/Node 01/Home Gathering Music";
				public const string Festival_Narration = "event:/Story/Main/Node 01/Festival Narration";
			}
			/// <summary>
			/// C# identifiers cannot start with a digit, so each numbered path segment gets an id_
			/// prefix: "5 An Offering" becomes id_5_An_Offering. The numbers run 1 to 13 with none
			/// missing, but the declaration order is shuffled (id_1_The_Darkness is declared
			/// sixth), so code that plays them in sequence must go by the number.
			/// </summary>
			public class Cave_Narrations
			{
				public const string id_5_An_Offering = "event:/Story/Main/Cave Narrations/5 An Offering";
				public const string id_4_Free_of = "event:/Story/Main/Cave Narrations/4 Free of";
				public const string id_7_A_Gift = "event:/Story/Main/Cave Narrations/7 A Gift";
				public const string id_9_A_Time = "event:/Story/Main/Cave Narrations/9 A Time";
				public const string id_12_Her_Guardian = "event:/Story/Main/Cave Narrations/12 Her Guardian";
				public const string id_1_The_Darkness = "event:/Story/Main/Cave Narrations/1 The Darkness";
				public const string id_11_Ever_Present = "event:/Story/Main/Cave Narrations/11 Ever Present";
				public const string id_6_Some_Would = "event:/Story/Main/Cave Narrations/6 Some Would";
				public const string id_8_A_Once_Goddess = "event:/Story/Main/Cave Narrations/8 A Once Goddess";
				public const string id_3_The_Mother_of = "event:/Story/Main/Cave Narrations/3 The Mother of";
				public const string id_10_A_Promise = "event:/Story/Main/Cave Narrations/10 A Promise";
				public const string id_13_Flesh_Stands = "event:/Story/Main/Cave Narrations/13 Flesh Stands";
				public const string id_2_Fragile_People = "event:/Story/Main/Cave Narrations/2 Fragile People";
			}
			/// <summary>
			/// Holds the scene's music and SFX paths directly, and nests the narration lines one
			/// level deeper. Those lines' paths therefore include "Den Opening/Den Sanctuary
			/// Narration/".
			/// </summary>
			public class Den_Opening
			{
				public const string Den_Opening_Music = "event:/Story/Main/Den Opening/Den Opening Music";
				public const string Den_Opening_SFX = "event:/Story/Main/Den Opening/Den Opening SFX";

				public class Den_Sanctuary_Narration
				{
					public const string id_1_The_Family = "event:/Story/Main/Den Opening/Den Sanctuary Narration/1 The Family";
					public const string id_2_The_Groan = "event:/Story/Main/Den Opening/Den Sanctuary Narration/2 The Groan";
					public const string id_4_The_Sanctuary = "event:/Story/Main/Den Opening/Den Sanctuary Narration/4 The Sanctuary";
					public const string id_3_It_Was = "event:/Story/Main/Den Opening/Den Sanctuary Narration/3 It Was";
					public const string id_1_3The_Family = "event:/Story/Main/Den Opening/Den Sanctuary Narration/1_3The Family";
					public const string id_1_2The_Family = "event:/Story/Main/Den Opening/Den Sanctuary Narration/1_2The Family";
				}
			}
			/// <summary>
			/// The segment "Openning" is kept as spelled in the path. Opening_Music inside it uses
			/// a different spelling, and each string follows its own segment.
			/// </summary>
			public class Openning
			{
				public const string John_Leaving_Music = "event:/Story/Main/Openning/John Leaving Music";
				public const string Opening_Music = "event:/Story/Main/Openning/Opening Music";
				public const string John_Leaving_SFX = "event:/Story/Main/Openning/John Leaving SFX";
				public const string Intro_SFX = "event:/Story/Main/Openning/Intro SFX";

				/// <summary>
				/// Openning.Narrations and Tutorial.Narrations have the same class name in
				/// different parents. This set runs 1 to 13 and is declared out of numeric order,
				/// so the id_ number is the only sequence key.
				/// </summary>
				public class Narrations
				{
					public const string id_10_His_Mission = "event:/Story/Main/Openning/Narrations/10 His Mission";
					public const string id_13_His_Wife = "event:/Story/Main/Openning/Narrations/13 His Wife";
					public const string id_11_His_Mother = "event:/Story/Main/Openning/Narrations/11 His Mother";
					public const string id_7_Only_a_Faint = "event:/Story/Main/Openning/Narrations/7 Only a Faint";
					public const string id_1_The_Seer_Wakes = "event:/Story/Main/Openning/Narrations/1 The Seer Wakes";
					public const string id_9_She_Can = "event:/Story/Main/Openning/Narrations/9 She Can";
					public const string id_5_The_Seer = "event:/Story/Main/Openning/Narrations/5 The Seer";
					public const string id_12_His_Brother = "event:/Story/Main/Openning/Narrations/12 His Brother";
					public const string id_6_But_the_Godess = "event:/Story/Main/Openning/Narrations/6 But the Godess";
					public const string id_4_Near_the_House = "event:/Story/Main/Openning/Narrations/4 Near the House";
					public const string id_2_She_Gathers = "event:/Story/Main/Openning/Narrations/2 She Gathers";
					public const string id_8_The_Old = "event:/Story/Main/Openning/Narrations/8 The Old";
					public const string id_3_Aged_Wood = "event:/Story/Main/Openning/Narrations/3 Aged Wood";
				}
			}
			/// <summary>
			/// Splits the tutorial's audio into narration lines, music cues and ambient or scene
			/// SFX. Each group has its own nested class and folder.
			/// </summary>
			public class Tutorial
			{

				/// <summary>
				/// Holds 27 numbered lines, 1 to 27 with none missing, each with an id_ prefix.
				/// Lowercase words are kept from the path ("the sludge" becomes id_4_the_sludge),
				/// and id_27_Branch_Goblin_Camp is the only line whose name is not a phrase from
				/// the text.
				/// </summary>
				public class Narrations
				{
					public const string id_1_Truley = "event:/Story/Main/Tutorial/Narrations/1 Truley";
					public const string id_3_A_small = "event:/Story/Main/Tutorial/Narrations/3 A small";
					public const string id_5_till = "event:/Story/Main/Tutorial/Narrations/5 till";
					public const string id_26_he_turned = "event:/Story/Main/Tutorial/Narrations/26 he turned";
					public const string id_11_As_he = "event:/Story/Main/Tutorial/Narrations/11 As he";
					public const string id_22_the_relic = "event:/Story/Main/Tutorial/Narrations/22 the relic";
					public const string id_23_the_divine = "event:/Story/Main/Tutorial/Narrations/23 the divine";
					public const string id_16_the_shard = "event:/Story/Main/Tutorial/Narrations/16 the shard";
					public const string id_8_his_hair = "event:/Story/Main/Tutorial/Narrations/8 his hair";
					public const string id_18_Ah = "event:/Story/Main/Tutorial/Narrations/18 Ah";
					public const string id_20_gorgeous = "event:/Story/Main/Tutorial/Narrations/20 gorgeous";
					public const string id_10_Blocked = "event:/Story/Main/Tutorial/Narrations/10 Blocked";
					public const string id_4_the_sludge = "event:/Story/Main/Tutorial/Narrations/4 the sludge";
					public const string id_6_Poor_Creature = "event:/Story/Main/Tutorial/Narrations/6 Poor Creature";
					public const string id_15_the_shrine = "event:/Story/Main/Tutorial/Narrations/15 the shrine";
					public const string id_21_a_sacred = "event:/Story/Main/Tutorial/Narrations/21 a sacred";
					public const string id_25_he_gathered = "event:/Story/Main/Tutorial/Narrations/25 he gathered";
					public const string id_2_It_appeared = "event:/Story/Main/Tutorial/Narrations/2 It appeared";
					public const string id_17_his_skin = "event:/Story/Main/Tutorial/Narrations/17 his skin";
					public const string id_14_a_small = "event:/Story/Main/Tutorial/Narrations/14 a small";
					public const string id_7_It_wasnt = "event:/Story/Main/Tutorial/Narrations/7 It wasnt";
					public const string id_19_With_Shield = "event:/Story/Main/Tutorial/Narrations/19 With Shield";
					public const string id_24_before = "event:/Story/Main/Tutorial/Narrations/24 before";
					public const string id_9_The_sword = "event:/Story/Main/Tutorial/Narrations/9 The sword";
					public const string id_13_more_sludge = "event:/Story/Main/Tutorial/Narrations/13 more sludge";
					public const string id_27_Branch_Goblin_Camp = "event:/Story/Main/Tutorial/Narrations/27 Branch Goblin Camp";
					public const string id_12_banished = "event:/Story/Main/Tutorial/Narrations/12 banished";
				}
				/// <summary>
				/// The identifiers keep lowercase from the path where present, as in
				/// End_Cutscene_part_1. The declaration order does not follow the order the cue
				/// names suggest.
				/// </summary>
				public class Music_Cues
				{
					public const string End_Cutscene_part_1 = "event:/Story/Main/Tutorial/Music Cues/End Cutscene part 1";
					public const string First_Landscape = "event:/Story/Main/Tutorial/Music Cues/First Landscape";
					public const string Dark_Ceremony = "event:/Story/Main/Tutorial/Music Cues/Dark Ceremony";
					public const string Corruption_Block = "event:/Story/Main/Tutorial/Music Cues/Corruption Block";
					public const string First_Loop = "event:/Story/Main/Tutorial/Music Cues/First Loop";
					public const string Second_Encounter = "event:/Story/Main/Tutorial/Music Cues/Second Encounter";
					public const string General_Encounter = "event:/Story/Main/Tutorial/Music Cues/General Encounter";
					public const string Tutorial_Intro = "event:/Story/Main/Tutorial/Music Cues/Tutorial Intro";
					public const string Corruption_Cleanse = "event:/Story/Main/Tutorial/Music Cues/Corruption Cleanse";
					public const string First_Encounter = "event:/Story/Main/Tutorial/Music Cues/First Encounter";
				}
				/// <summary>
				/// The constant SFX.Wind and the class Musics.Wind share a name but are unrelated
				/// members in different scopes. This one resolves to
				/// "event:/Story/Main/Tutorial/SFX/Wind".
				/// </summary>
				public class SFX
				{
					public const string Dense_Nature = "event:/Story/Main/Tutorial/SFX/Dense Nature";
					public const string Pond = "event:/Story/Main/Tutorial/SFX/Pond";
					public const string Wind = "event:/Story/Main/Tutorial/SFX/Wind";
					public const string Corruption_Block_Ambience = "event:/Story/Main/Tutorial/SFX/Corruption Block Ambience";
					public const string Corruption_Block_Dissolve = "event:/Story/Main/Tutorial/SFX/Corruption Block Dissolve";
					public const string Divine_Relic_Nature = "event:/Story/Main/Tutorial/SFX/Divine Relic Nature";
					public const string End_Scene_SFX = "event:/Story/Main/Tutorial/SFX/End Scene SFX";
					public const string Bridge = "event:/Story/Main/Tutorial/SFX/Bridge";
					public const string Ambient = "event:/Story/Main/Tutorial/SFX/Ambient";
				}
			}
		}
		/// <summary>
		/// General_Fight sits directly in this folder. Every named event gets its own nested class,
		/// and some of those nest further into Music or Narrations.
		/// </summary>
		public class Procedural_Events
		{
			public const string General_Fight = "event:/Story/Procedural Events/General Fight";

			/// <summary>
			/// Holds no constants directly, only the Music and Narrations subfolders, so every
			/// Pet_Finding path includes one of them.
			/// </summary>
			public class Pet_Finding
			{

				/// <summary>
				/// The six paths cover an in-level and an at-home side of one quest. The In_Level_
				/// and In_Home_ parts of each name come straight from the path segments.
				/// </summary>
				public class Music
				{
					public const string Pet_Finding_In_Level_Fight_Intro = "event:/Story/Procedural Events/Pet Finding/Music/Pet Finding In Level Fight Intro";
					public const string Pet_Finding_In_Home_Nest_Quest_Music = "event:/Story/Procedural Events/Pet Finding/Music/Pet Finding In Home Nest Quest Music";
					public const string Pet_Finding_In_Home_Quest_Done_Music = "event:/Story/Procedural Events/Pet Finding/Music/Pet Finding In Home Quest Done Music";
					public const string Pet_Finding_In_Level_Saving_Music = "event:/Story/Procedural Events/Pet Finding/Music/Pet Finding In Level Saving Music";
					public const string Pet_Finding_In_Home_Sick_Music = "event:/Story/Procedural Events/Pet Finding/Music/Pet Finding In Home Sick Music";
					public const string Pet_Finding_In_Level_Finding_Music = "event:/Story/Procedural Events/Pet Finding/Music/Pet Finding In Level Finding Music";
				}
				/// <summary>
				/// The Nest Quest narration is split into Part_1 and Part_2 paths, which a caller
				/// plays in order itself. Pet_Finding_Generice_Mushroom keeps its spelling from the
				/// path.
				/// </summary>
				public class Narrations
				{
					public const string Pet_Finding_Spordic_Fungus = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding Spordic Fungus";
					public const string Pet_Finding_In_Home_Nest_Quest_Narration_Part_1 = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding In Home Nest Quest Narration Part 1";
					public const string Pet_Finding_All_Plants_Found = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding All Plants Found";
					public const string Pet_Finding_Cave_Web = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding Cave Web";
					public const string Pet_Finding_In_Home_Quest_Done_Narration = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding In Home Quest Done Narration";
					public const string Pet_Finding_In_Level_Finding_Narration = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding In Level Finding Narration";
					public const string Pet_Finding_Generice_Mushroom = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding Generice Mushroom";
					public const string Pet_Finding_In_Home_Sick_Narration = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding In Home Sick Narration";
					public const string Pet_Finding_In_Home_Nest_Quest_Narration_Part_2 = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding In Home Nest Quest Narration Part 2";
					public const string Pet_Finding_In_Level_Saving_Narration = "event:/Story/Procedural Events/Pet Finding/Narrations/Pet Finding In Level Saving Narration";
				}


			}
			/// <summary>
			/// Six constants: Narration and Music for each of Pt1, Pt2 and Pt3. A caller that plays
			/// one part has to pick both matching paths.
			/// </summary>
			public class Mystic_Book
			{
				public const string Mystic_Book_Pt2_Narration = "event:/Story/Procedural Events/Mystic Book/Mystic Book Pt2 Narration";
				public const string Mystic_Book_Pt3_Narration = "event:/Story/Procedural Events/Mystic Book/Mystic Book Pt3 Narration";
				public const string Mystic_Book_Pt3_Music = "event:/Story/Procedural Events/Mystic Book/Mystic Book Pt3 Music";
				public const string Mystic_Book_Pt1_Narration = "event:/Story/Procedural Events/Mystic Book/Mystic Book Pt1 Narration";
				public const string Mystic_Book_Pt2_Music = "event:/Story/Procedural Events/Mystic Book/Mystic Book Pt2 Music";
				public const string Mystic_Book_Pt1_Music = "event:/Story/Procedural Events/Mystic Book/Mystic Book Pt1 Music";
			}
			/// <summary>
			/// Its Narrations class reuses the identifiers of Camp_Defense.Narrations, but the
			/// values differ by folder. Camp_Massacre.Narrations.Camp_Defense_Narration_Part_1
			/// resolves under "Camp Massacre/Narrations/", and this class also adds a Part_3 that
			/// Camp_Defense does not have.
			/// </summary>
			public class Camp_Massacre
			{
				public const string Camp_Massacre_Music = "event:/Story/Procedural Events/Camp Massacre/Camp Massacre Music";
				public const string Sand_People_Music = "event:/Story/Procedural Events/Camp Massacre/Sand People Music";

				public class Narrations
				{
					public const string Camp_Defense_Narration_Part_1 = "event:/Story/Procedural Events/Camp Massacre/Narrations/Camp Defense Narration Part 1";
					public const string Camp_Defense_Narration_Part_2 = "event:/Story/Procedural Events/Camp Massacre/Narrations/Camp Defense Narration Part 2";
					public const string Camp_Defense_Narration_Part_3 = "event:/Story/Procedural Events/Camp Massacre/Narrations/Camp Defense Narration Part 3";
				}
			}
			/// <summary>
			/// Parts 1 to 3 of a shared event music set, declared in the order 3, 1, 2.
			/// </summary>
			public class General_Musics
			{
				public const string General_Event_Musics_Part_3 = "event:/Story/Procedural Events/General Musics/General Event Musics Part 3";
				public const string General_Event_Musics_Part_1 = "event:/Story/Procedural Events/General Musics/General Event Musics Part 1";
				public const string General_Event_Musics_Part_2 = "event:/Story/Procedural Events/General Musics/General Event Musics Part 2";
			}
			/// <summary>
			/// Holds narrations for several events, mostly split into Part_1 and Part_2 paths. The
			/// event name is the first part of each identifier, so related parts are found by
			/// prefix rather than by a nested class.
			/// </summary>
			public class Events_Narration
			{
				public const string Lucy_Fish_Feeding_Narration_Part_2 = "event:/Story/Procedural Events/Events Narration/Lucy Fish Feeding Narration Part 2";
				public const string Playing_Baseball_Narration_Part_1 = "event:/Story/Procedural Events/Events Narration/Playing Baseball Narration Part 1";
				public const string Marry_Fall_Narration_Part_2 = "event:/Story/Procedural Events/Events Narration/Marry Fall Narration Part 2";
				public const string Baby_Kick_Narration_Part_2 = "event:/Story/Procedural Events/Events Narration/Baby Kick Narration Part 2";
				public const string Marry_Fall_Narration_Part_1 = "event:/Story/Procedural Events/Events Narration/Marry Fall Narration Part 1";
				public const string Lucy_Fish_Feeding_Narration_Part_1 = "event:/Story/Procedural Events/Events Narration/Lucy Fish Feeding Narration Part 1";
				public const string Joey_Cutting_Wood_Narration_Part_1 = "event:/Story/Procedural Events/Events Narration/Joey Cutting Wood Narration Part 1";
				public const string Baby_Kick_Narration_Part_1 = "event:/Story/Procedural Events/Events Narration/Baby Kick Narration Part 1";
				public const string Marry_Dizziness_Narration = "event:/Story/Procedural Events/Events Narration/Marry Dizziness Narration";
				public const string Playing_Baseball_Narration_Part_2 = "event:/Story/Procedural Events/Events Narration/Playing Baseball Narration Part 2";
				public const string Joey_Cutting_Wood_Narration_Part_2 = "event:/Story/Procedural Events/Events Narration/Joey Cutting Wood Narration Part 2";
			}
			/// <summary>
			/// Holds ambience, singing, finish and fail paths directly, and five numbered narration
			/// parts plus a failure narration one level deeper under Narrations.
			/// </summary>
			public class Child_Escort
			{
				public const string Child_Escort_Ambient = "event:/Story/Procedural Events/Child Escort/Child Escort Ambient";
				public const string Child_Escort_Mother_Singing = "event:/Story/Procedural Events/Child Escort/Child Escort Mother Singing";
				public const string Child_Escort_Finish = "event:/Story/Procedural Events/Child Escort/Child Escort Finish";
				public const string Child_Escort_Fail = "event:/Story/Procedural Events/Child Escort/Child Escort Fail";

				public class Narrations
				{
					public const string Child_Escort_Failure_Narration = "event:/Story/Procedural Events/Child Escort/Narrations/Child Escort Failure Narration";
					public const string Child_Escort_Narration_Part_3 = "event:/Story/Procedural Events/Child Escort/Narrations/Child Escort Narration Part 3";
					public const string Child_Escort_Narration_Part_2 = "event:/Story/Procedural Events/Child Escort/Narrations/Child Escort Narration Part 2";
					public const string Child_Escort_Narration_Part_5 = "event:/Story/Procedural Events/Child Escort/Narrations/Child Escort Narration Part 5";
					public const string Child_Escort_Narration_Part_1 = "event:/Story/Procedural Events/Child Escort/Narrations/Child Escort Narration Part 1";
					public const string Child_Escort_Narration_Part_4 = "event:/Story/Procedural Events/Child Escort/Narrations/Child Escort Narration Part 4";
				}
			}
			/// <summary>
			/// One music path and one narration path, started by separate calls.
			/// </summary>
			public class Playing_Game
			{
				public const string Playing_Game_Music = "event:/Story/Procedural Events/Playing Game/Playing Game Music";
				public const string Playing_Game_Narration = "event:/Story/Procedural Events/Playing Game/Playing Game Narration";
			}
			/// <summary>
			/// Same pattern of one narration and one music path, declared narration first.
			/// </summary>
			public class Grandma_Story
			{
				public const string Grandma_Story_Narration = "event:/Story/Procedural Events/Grandma Story/Grandma Story Narration";
				public const string Grandma_Story_Music = "event:/Story/Procedural Events/Grandma Story/Grandma Story Music";
			}
			/// <summary>
			/// Same two-path pattern as the classes around it.
			/// </summary>
			public class Grandpa_Requiem
			{
				public const string Grandpa_Requiem_Music = "event:/Story/Procedural Events/Grandpa Requiem/Grandpa Requiem Music";
				public const string Grandpa_Requiem_Narration = "event:/Story/Procedural Events/Grandpa Requiem/Grandpa Requiem Narration";
			}
			public class John_Marry_Dance
			{
				public const string JohnMarry_Dance = "event:/Story/Procedural Events/John Marry Dance/JohnMarry Dance";
			}
			/// <summary>
			/// Same two-path pattern: one music path and one narration path.
			/// </summary>
			public class Mary_And_Mice
			{
				public const string Mary_And_Mice_Music = "event:/Story/Procedural Events/Mary And Mice/Mary And Mice Music";
				public const string Mary_And_Mice_Narration = "event:/Story/Procedural Events/Mary And Mice/Mary And Mice Narration";
			}
			/// <summary>
			/// Holds two narration parts under Narrations. Camp_Massacre.Narrations declares the
			/// same names with values in its own folder.
			/// </summary>
			public class Camp_Defense
			{
				public const string Camp_Defense_Man_Defensing_SFX = "event:/Story/Procedural Events/Camp Defense/Camp Defense Man Defensing SFX";
				public const string Camp_Defense_Music = "event:/Story/Procedural Events/Camp Defense/Camp Defense Music";

				public class Narrations
				{
					public const string Camp_Defense_Narration_Part_2 = "event:/Story/Procedural Events/Camp Defense/Narrations/Camp Defense Narration Part 2";
					public const string Camp_Defense_Narration_Part_1 = "event:/Story/Procedural Events/Camp Defense/Narrations/Camp Defense Narration Part 1";
				}
			}
			/// <summary>
			/// Same two-path pattern of narration and music.
			/// </summary>
			public class Surprise_Birthday
			{
				public const string Surprise_Birthday_Narration = "event:/Story/Procedural Events/Surprise Birthday/Surprise Birthday Narration";
				public const string Surprise_Birthday_Music = "event:/Story/Procedural Events/Surprise Birthday/Surprise Birthday Music";
			}
			/// <summary>
			/// The identifier and the path both use "Muisc", and the string must match the FMOD
			/// Studio name exactly for the lookup to succeed.
			/// </summary>
			public class Broken_Cart
			{
				public const string Broken_Cart_Muisc = "event:/Story/Procedural Events/Broken Cart/Broken Cart Muisc";

				public class Narrations
				{
					public const string Broken_Cart_Narration_Part_2 = "event:/Story/Procedural Events/Broken Cart/Narrations/Broken Cart Narration Part 2";
					public const string Broken_Cart_Narration_Part_1 = "event:/Story/Procedural Events/Broken Cart/Narrations/Broken Cart Narration Part 1";
				}
			}
		}
	}

	/// <summary>
	/// Holds world objects, grouped into hazards, destructibles, doors and loot.
	/// </summary>
	public class Objects
	{

		public class Hazard
		{

			/// <summary>
			/// Spike_Pre_Start and Spike_Start give a warning sound before the spike fires, as
			/// their names suggest.
			/// </summary>
			public class Spike
			{
				public const string Spike_Pre_Start = "event:/Objects/Hazard/Spike/Spike Pre Start";
				public const string Spike_Start = "event:/Objects/Hazard/Spike/Spike Start";
			}
			public class Explosive_Mushroom
			{
				public const string Explosive_Mushroom_Blast = "event:/Objects/Hazard/Explosive Mushroom/Explosive Mushroom Blast";
			}
		}
		/// <summary>
		/// One class per area, each holding that area's break sound.
		/// </summary>
		public class Destructibles
		{
			
			public class Temple
			{
				public const string Urn_Break = "event:/Objects/Destructibles/Temple/Urn Break";
			}
			public class Cave
			{
				public const string Bone_Break = "event:/Objects/Destructibles/Cave/Bone Break";
			}
		}
		/// <summary>
		/// Challenge_Door sits directly in the Doors folder. The per-area and per-kind doors are
		/// nested below it.
		/// </summary>
		public class Doors
		{
			public const string Challenge_Door = "event:/Objects/Doors/Challenge Door";

			/// <summary>
			/// Open, Close and Loop are separate paths, and nothing here orders them or stops a
			/// running loop.
			/// </summary>
			public class Cave
			{
				public const string Cave_Door_Close = "event:/Objects/Doors/Cave/Cave Door Close";
				public const string Cave_Door_Open = "event:/Objects/Doors/Cave/Cave Door Open";
				public const string Cave_Door_Loop = "event:/Objects/Doors/Cave/Cave Door Loop";
			}
			public class Divine_Relic
			{
				public const string Divine_Relic_Door = "event:/Objects/Doors/Divine Relic/Divine Relic Door";
			}
			/// <summary>
			/// The only member is Cave_Boss_Door, so this class gives the "Boss Door" folder one
			/// entry.
			/// </summary>
			public class Boss_Door
			{
				public const string Cave_Boss_Door = "event:/Objects/Doors/Boss Door/Cave Boss Door";
			}
		}
		/// <summary>
		/// Objects.Loot is a different class from Items.Loot. Medium_Coin resolves under
		/// "event:/Objects/Loot/".
		/// </summary>
		public class Loot
		{
			public const string Medium_Coin = "event:/Objects/Loot/Medium Coin";
		}
	}

	/// <summary>
	/// Two drink paths: the ordinary potion and the health globe.
	/// </summary>
	public class Potion
	{
		public const string Drink = "event:/Potion/Drink";
		public const string Health_Globe_Drink = "event:/Potion/Health Globe Drink";
	}

	/// <summary>
	/// Generic hover and click paths shared by menus, plus this UI.Pause event, which is a
	/// different string from the outer Pause snapshot.
	/// </summary>
	public class UI
	{
		public const string General_Hover = "event:/UI/General Hover";
		public const string Pause = "event:/UI/Pause";
		public const string General_Click = "event:/UI/General Click";
	}
}
