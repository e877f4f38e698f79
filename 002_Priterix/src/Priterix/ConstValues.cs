/*
 * Holds project-wide constants, grouped into nested classes. They include lazily built physics
 * layer masks with a CombatLayer-to-mask lookup, tile geometry derived from a 2-unit tile, and
 * string and integer keys. The first read of any mask property computes all five masks, and every
 * later read comes from the cached fields.
 */
using System.Collections.Generic;
using UnityEngine;
using Priterix.GameManager;
using Priterix.Player;

namespace Priterix
{
    public static class Layers
    {
        /// <summary>
        /// Set by Initialize. Every mask getter checks it, so the first getter read fills all five
        /// masks at once.
        /// </summary>
        private static bool is_initialized_ = false;

        /// <summary>
        /// Each field holds a single-bit mask, not a layer index. It can therefore be combined with
        /// | and converts implicitly to LayerMask.
        /// </summary>
        private static int sPlayerMovementControllerL;
        private static int sPlayerHitableL;
        private static int sEnemyHitableL;
        private static int sOtherHitableL;
        private static int sObstacleHighL;

        private static void Initialize()
        {
            // NameToLayer looks the name up in the project's layer settings, and shifting 1 by
            // that index gives the mask. For example, layer 9 becomes 1 << 9 = 512.
            sPlayerMovementControllerL = 1 << LayerMask.NameToLayer("PlayerMovementController");
            sPlayerHitableL = 1 << LayerMask.NameToLayer("PlayerHitable");
            sEnemyHitableL = 1 << LayerMask.NameToLayer("EnemyHitable");
            sOtherHitableL = 1 << LayerMask.NameToLayer("OtherHitable");
            sObstacleHighL = 1 << LayerMask.NameToLayer("ObstacleHigh");

            // Set last, so all masks are assigned before any getter starts skipping Initialize.
            is_initialized_ = true;
        }

        public static int pPlayerMovementControllerL
        {
            get
            {
                if (!is_initialized_)
                {
                    Initialize();
                }
                return sPlayerMovementControllerL;
            }
        }
        public static int pPlayerHitableL
        {
            get
            {
                if (!is_initialized_)
                {
                    Initialize();
                }
                return sPlayerHitableL;
            }
        }
        public static int pEnemyHitableL
        {
            get
            {
                if (!is_initialized_)
                {
                    Initialize();
                }
                return sEnemyHitableL;
            }
        }
        public static int pOtherHitableL
        {
            get
            {
                if (!is_initialized_)
                {
                    Initialize();
                }
                return sOtherHitableL;
            }
        }

        public static int pObstacleHighL
        {
            get
            {
                if (!is_initialized_)
                {
                    Initialize();
                }
                return sObstacleHighL;
            }
        }

        /// <summary>
        /// Extension on CombatLayer that maps each of the four handled values to its mask. Any
        /// other value logs an error and yields 0, an empty mask that matches no layer.
        /// </summary>
        public static int CombatLayerToInt(this CombatLayer layer)
        {
            switch (layer)
            {
                case CombatLayer.Player:
                    return pPlayerHitableL;
                case CombatLayer.Enemy:
                    return pEnemyHitableL;
                case CombatLayer.OtherHitable:
                    return pOtherHitableL;
                case CombatLayer.ObstacleHigh:
                    return pObstacleHighL;
                default:
                    Debug.LogError("CombatLayersEnum doesn't exist in any case!");
                    break;
            }
            return 0;
        }
    }

    public class ConstValues
    {
        /// <summary>
        /// kPixelSize is 1 / kPixelPerUnit: 25 pixels per unit gives 0.04 units per pixel, so a
        /// 2-unit tile is 50 pixels wide.
        /// </summary>
        public const float kPixelPerUnit = 25.0f;
        public const float kPixelSize = 0.04f;

        public const float kTileSize = 2.0f;

        /// <summary>
        /// Half and a quarter of kTileSize (1 and 0.5); these literals do not follow kTileSize and
        /// must be changed with it.
        /// </summary>
        public const float kTileSizeOn2 = 1.0f;

        public const float kTileSizeOn4 = 0.5f;

        /// <summary>
        /// Static initializers run in text order, so sTileSizeVector must stay above
        /// sTileSizeOn2Vector, which divides it to get (1, 1).
        /// </summary>
        public static Vector2 sTileSizeVector = new Vector2(kTileSize, kTileSize);
        public static Vector2 sTileSizeOn2Vector = sTileSizeVector / 2;

        /// <summary>
        /// One tile centred on the origin: corner at (-1, -1) and size 2 by 2, so it covers -1 to 1
        /// on both axes.
        /// </summary>
        public static Rect sTileRectangle = new Rect(-kTileSizeOn2, -kTileSizeOn2, kTileSize, kTileSize);

        /// <summary>
        /// The same tile's corners in the order bottom-left, bottom-right, top-right, top-left,
        /// which is counter-clockwise with y up; z is 0.
        /// </summary>
        public static List<Vector3> sTileRectangle_Normal = new List<Vector3>()
        {
            new Vector3(-kTileSizeOn2, -kTileSizeOn2),
            new Vector3(+kTileSizeOn2, -kTileSizeOn2),
            new Vector3(+kTileSizeOn2, +kTileSizeOn2),
            new Vector3(-kTileSizeOn2, +kTileSizeOn2)
        };

        /// <summary>
        /// The death and give-up texts read the active floor's friendly name at call time.
        /// GameManagerComponent.sSingleton and its active floor data must therefore exist when they
        /// are called.
        /// </summary>
        public static class SessionEndMessages
        {
            public static string GetNotImplementedMessage()
            {
                return "Not Implemented";
            }

            public static string GetChapterClearedMessage()
            {
                return "Chapter cleared!";
            }

            public static string GetPlayerDiedMessage()
            {
                return "You Died in " + GameManagerComponent.sSingleton.pActiveFloorData.pPlayerFriendlyName;
            }

            public static string GetReturningHomeMessage()
            {
                return "You gave up in " + GameManagerComponent.sSingleton.pActiveFloorData.pPlayerFriendlyName;
            }
        }

        /// <summary>
        /// Integer values grouped with the parameter name kTriggerParameterName, rising from
        /// initial (0) through triggered (50) to exit (100).
        /// </summary>
        public static class RoomMusic
        {
            public const string kTriggerParameterName = "TriggerParameter";
            public const int kInitialValue = 0;
            public const int kTriggeredValue = 50;
            public const int kExitValue = 100;
        }

        public static class RoomEventCodes
        {
            public const int kPlayerEntered = 0;
        }

        /// <summary>
        /// Each nested class pairs a kName string with its own codes. The numbers repeat across
        /// classes (0 appears in several), so a code alone does not identify a message.
        /// </summary>
        public static class Messaging
        {
            public static class HomeManager
            {
                public const string kName = "HomeManager";
                public const int kHomeMorningStarted = 0;
                public const int kStartDayPass = 1;
                public const int kStartStartScreen = 2;
                public const int kLeavingHome = 3;
                public const int kCallback = 4;
            }

            /// <summary>
            /// These codes are not contiguous (1, 2, 4), so a new code has to avoid the existing
            /// values rather than take the next number.
            /// </summary>
            public static class MusicManager
            {
                public const string kName = "MusicManager";
                public const int kPlayMusic = 1;
                public const int kStop = 2;
                public const int kSetParam = 4;
            }

            public static class LevelDesigner
            {
                public const string kName = "LevelDesigner";
                public const int kLoadNewMatrix = 0;
                public const int kExitLevel = 1;
            }

            public static class GameStateManager
            {
                public const string kName = "GameStateManager";
            }

            /// <summary>
            /// Its kName value differs from the class name, and renaming the class leaves the
            /// string unchanged.
            /// </summary>
            public static class SceneSetuper
            {
                public const string kName = "LevelGenerator";
                public const int kExitScene = 1;
                public const int kSetupScene = 2;
            }

            public static class Matrix
            {
                public const string kName = "Matrix";
                public const int kCallback = 0;
            }

            public static class BossLoader
            {
                public const string kName = "BossLoader";
                public const int kLoadBoss = 0;
                public const int kExit = 1;
            }
        }

        /// <summary>
        /// Must match object names in scenes or prefabs exactly, spaces and case included, wherever
        /// they are used to look objects up.
        /// </summary>
        public static class GameObjectNames
        {
            public const string kKing = "King";
            public const string kMatrix = "Matrix total container";
            public const string kLevelEnemiesContainer = "Level Enemies Container";
            public const string kCorpseContainer = "Corpse Container";
            public const string kMiscTileConainer = "Misc Tiles";
            public const string kSpawningContainer = "Spawnings Container";

            public const string kFinishPoint = "Finish Point";

            public const string kSpriteObject = "Sprite Object";

            public const string kDestructiblePartThrowable = "Destructible Part Throwable";
            public const string kVomiterWormThrowable = "Vomiter Worm Throwable";
            public const string kVomiterGoblinThrowable = "Vomiter Goblin Throwable";
            public const string kDoTCircleThrowable = "DoT Circle Throwable";
            public const string kDmgIncCircleThrowable = "Dmg Inc Circle Throwable";

            public const string kBloodDrop = "Blood Drop";

            public const string kFogLayerContainer = "Fog Layer Container";
            public const string kAnimationSequenceObject = "Animation Sequence Object";
        }

        /// <summary>
        /// Sorting layer names as they are defined in the project's sorting layer settings.
        /// </summary>
        public static class SortingLayers
        {
            public const string kUnderObjects = "UnderObjects";
            public const string kDefault = "default";
            public const string kOverObjects = "OverObjects";
        }

        /// <summary>
        /// Each tag must exist in the project's tag list, because FindGameObjectWithTag throws for
        /// an undefined tag. kMainCamera holds the same string that DialogueComponent passes there
        /// as a literal.
        /// </summary>
        public static class Tags
        {
            public const string kPlayer = "PlayerTag";
            public const string kMainCamera = "MainCamera";
            public const string kDestroyOnClear = "DestroyOnClearTag";
        }

        /// <summary>
        /// Sender labels passed as the first argument to LogUtility.Log, as DialogueComponent does
        /// with kDialogueComponent.
        /// </summary>
        public static class LogSenders
        {
            public const string kArchitect = "Architect";
            public const string kOracle = "Oracle";
            public const string kUIManager = "UIManager";
            public const string kGeneralPlacement = "GeneralPlacement";
            public const string kDialogueComponent = "DialogueComponent";
            public const string kQuestManager = "QuestManager";
            public const string kEntityContainer = "EntityContainer";
            public const string kMatrixPassUtility = "MatrixPassUtility";
            public const string kEquipments = "Equipments";
            public const string kStatsSaveData = "StatsSaveData";
            public const string kPlayersMatrixPass = "PlayersMatrixPass";
        }

        public static class PublicDataKeys
        {
            public const string kKeyMakerMatrixPass = "KeyMakerMatrixPass";
            public const string kIsPlayerLightRequired = "IsPlayerLightRequired";
        }

        public static class DB
        {
            public const string kTagFieldName = "Tag";
            public const string kNoSaveTag = "NoSave";

            public const string kProceduralNarrativeDataGUIDFieldName = "PNDataGUID";

            public const string kNarrativeSaveTag = "NarrativeSaveTag";

            public const string kMentalRecordEnumFieldName = "MentalRecordEnum";
            public const string kMentalRecordConditionFieldName = "MentalRecordCondition";
            public const string kMentalRecordName = "MentalRecord";

            public const string kSchematicTutorial = "SchematicTutorial";
        }

        public static class FMODParameters
        {
            public const string kToEndName = "ToEnd";
        }

        /// <summary>
        /// kActivationAppearingCheckActionName is its own literal, not built from the other two, so
        /// each name has to be kept in step separately.
        /// </summary>
        public static class ProceduralNarrative
        {
            public const string kActivationCheckActionName = "ActivationCheck";

            public const string kAppearingCheckActionName = "AppearingCheck";

            public const string kActivationAppearingCheckActionName = "ActivationAppearingCheck";
        }
    }
}
