/*
 * Debug cheat handler that stays dormant until the keys C, H, E, A, T are typed in order within
 * five seconds, which toggles cheat mode. While cheat mode is on, each frame polls the keyboard
 * for modifier-plus-key combinations. These heal players, add energy, open menus, toggle god mode,
 * trigger player death or level finish, manage save data, grant XP and items, kill on-screen
 * enemies, take screenshots and fill focus. Some actions fire once per press using last-frame key
 * states or GetKeyDown, and others repeat while held. The component is also the damage owner for
 * its kill-all effect and reports the Cheat category.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Valrarel;
using Valrarel.Utilities;

using Priterix.CameraManager;
using Priterix.Effect;
using Priterix.Enemy;
using Priterix.GameManager;
using Priterix.Home;
using Priterix.Loot;
using Priterix.Inventory;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Exploration;
using Priterix.Narrative;
using Priterix.Player;
using Priterix.UI;
using Priterix.Sound;

namespace Priterix.King
{
    public class CheatComponent : MonoBehaviour, IDamageOwner
    {
        /// <summary>
        /// Set in Awake, so the last instance to awake wins.
        /// </summary>
        public static CheatComponent sSingleton { get; private set; }
        /// <summary>
        /// True only while the enabled part of Update runs, so code called from these cheats can
        /// see it. It is false at all other times.
        /// </summary>
        public bool pIsCheating{ get; private set;}

        /// <summary>
        /// Previous-frame key states, used to fire an action once on press instead of on every held
        /// frame.
        /// </summary>
        private bool last_l_state_ = false;
        private bool last_home_state_ = false;
        private bool last_h_state_ = false;
        private bool last_j_state_ = false;
        private bool last_f1_state_ = false;
        private bool cheat_enabled;

        /// <summary>
        /// Position in the C-H-E-A-T sequence: 0 is idle, 1 follows C, and 4 is waiting for T.
        /// </summary>
        private int cheat_char_check;
        private float cheat_type_time_start;

        private void Awake()
        {
            sSingleton = this;
            cheat_char_check = 0;
            cheat_enabled = false;
        }

        private void Update()
        {
            // cheat mode check
            if (Input.GetKeyDown(KeyCode.C))
            {
                cheat_char_check = 1;
                cheat_type_time_start = Time.time2;
            }
            else
            {
                // Keys other than the expected one are ignored rather than resetting the sequence,
                // so unrelated input between letters does not break it.
                switch (cheat_char_check)
                {
                    case 1:
                        if (Input.GetKeyDown(KeyCode.H))
                            cheat_char_check++;
                        break;
                    case 2:
                        if (Input.GetKeyDown(KeyCode.E))
                            cheat_char_check++;
                        break;
                    case 3:
                        if (Input.GetKeyDown(KeyCode.A))
                            cheat_char_check++;
                        break;
                    case 4:
                        if (Input.GetKeyDown(KeyCode.T))
                        {
                            // The five-second window is measured from the last C, and a late T
                            // resets the sequence without toggling. For example, C at 10.0 and T
                            // at 13.2 toggles, while T at 15.5 does not.
                            if (Time.time2 - cheat_type_time_start < 5)
                            {
                                Debug.Log("cheat " + cheat_enabled);
                                cheat_enabled = !cheat_enabled;
                            }
                            cheat_type_time_start = 0f;
                            cheat_char_check = 0;
                        }
                        break;
                    default: break;
                }
            }
            // Everything below runs only with cheat mode on.
            if (!cheat_enabled)
                return;
            pIsCheating = true;
            // l_state holds Left Control and k_state holds Right Shift, and they act as the
            // modifiers for the first two groups below.
            bool l_state = Input.GetKey(KeyCode.LeftControl);
            bool k_state = Input.GetKey(KeyCode.RightShift);
            bool l_key = Input.GetKey(KeyCode.L);
            bool h_key = Input.GetKey(KeyCode.H);
            bool j_key = Input.GetKey(KeyCode.J);
            bool home_state = Input.GetKey(KeyCode.Home);
            bool f1_state = Input.GetKey(KeyCode.F1);

            // The modifier groups form one else-if chain, so Left Control takes precedence over
            // Right Shift, then G, L and S, and only one group acts per frame.
            if (l_state)
            {
                // Heal and energy fire once per press through the last-frame state. The menu and
                // reveal actions below use GetKey, so they repeat every frame while held.
                if (!last_h_state_ && h_key)
                {
                    GameManagerComponent.sSingleton.HealAllPlayers(10);
                }
                else if (!last_j_state_ && j_key)
                {
                    GameManagerComponent.sSingleton.EnergyUpAllPlayers(10);
                }
                else if (Input.GetKey(KeyCode.I))
                {
                    GameFlowInterface.Scenes.ShowPotionsMenu
                    (delegate{});
                }
                else if (Input.GetKey(KeyCode.E))
                {
                    GameFlowInterface.Scenes.Home.ShowWorkshopMenu();
                }
                else if (Input.GetKey(KeyCode.U))
                {
                    GameFlowInterface.Scenes.ShowCharacterUpgradeMenu();
                }
                else if (Input.GetKey(KeyCode.LeftBracket))
                {
                    ExplorationMatrixPassDataLoader.sSingleton.RevealAll();

                }
            }
            else if (k_state)
            {
                if (Input.GetKeyDown(KeyCode.D))
                {
                    GameManagerComponent dbg = GameManagerComponent.sSingleton;
                    dbg.pIsDebugTextEnabled = !dbg.pIsDebugTextEnabled;
                }
            }
            else if (Input.GetKey(KeyCode.G))
            {
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    GameManagerComponent.sSingleton.SetGodMode(true);
                }
                else if (Input.GetKey(KeyCode.DownArrow))
                {
                    GameManagerComponent.sSingleton.SetGodMode(false);
                }
                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    GameFlowInterface.Scenes.Playing.PlayerDied();
                }
            }
            else if (Input.GetKey(KeyCode.L))
            {
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    GameFlowInterface.Scenes.Playing.LevelFinished("You are a worthless CHEATER!", false);
                }
            }
            else if (Input.GetKey(KeyCode.S))
            {
                // S group: 0 deletes save data, 9 replaces it with defaults and 1 saves.
                // GetKeyDown makes each fire once per press.
                if (Input.GetKeyDown(KeyCode.Alpha0))
                {
                    GameManagerComponent.sSingleton.ClearSaveDataGame(false, SaveClearMode.Delete);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    GameManagerComponent.sSingleton.Save();
                }
                else if (Input.GetKeyDown(KeyCode.Alpha9))
                {
                    GameManagerComponent.sSingleton.ClearSaveDataGame(false, SaveClearMode.ReplaceWithDefault);
                }
            }

            // Independent of the chain above, so it works together with any modifier.
            if (Input.GetKey(KeyCode.X))
            {
                if (Input.GetKeyDown(KeyCode.P))
                {
                    ProfileDataComponent.sSingleton.ShareXPBetweenCurrentPlayers(999);
                }
            }

            // L+C, L+R and L+S add 10 common parts, 1 rare part and 3 souls. Pressing C here also
            // restarts the cheat sequence at the top of Update, but that does not turn cheat mode
            // off.
            if (Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.C))
            {
                InventoryComponent.sSingleton.AddItem
                (
                    LootStaticDataContainer.sSingleton.pCommonPartInventoryAsset,
                    10    
                );
            }

            if (Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.R))
            {
                InventoryComponent.sSingleton.AddItem
                (
                    LootStaticDataContainer.sSingleton.pRarePartInventoryAsset,
                    1    
                );
            }

            // This if heads a second else-if chain, so Home, F1 and F12 act only on frames where
            // L+S did not fire.
            if (Input.GetKey(KeyCode.L) && Input.GetKeyDown(KeyCode.S))
            {
                InventoryComponent.sSingleton.AddItem
                (
                    LootStaticDataContainer.sSingleton.GetSoulInventoryAsset(),
                    3    
                );
            }
            else if (home_state && !last_home_state_)
            {
                // Acts only while pIsInHome is true, releasing all entities before restarting the
                // idle sequences.
                if (GameManagerComponent.sSingleton.pIsInHome)
                {
                    EntityContainerComponent.sSingleton.ReleaseAllEntities();
                    HomeManager.sSingleton.StartIdleSequences();
                }
            }
            else if (f1_state && !last_f1_state_)
            {
                // One 1000-point physical melee damage effect owned by this component, with each
                // enemy receiving its own Clone.
                DamageEffect lethal_damage = new DamageEffect(this, DamageTypesEnum.Physical, 1000, null, Vector2.zero, false, 0, 0, false, false, DamageRangeEnum.Melee);
                // Iterates a copy of the on-screen list, so changes to the original while effects
                // are applied do not disturb the loop.
                List<EnemyBase> enemy_clone_list = EnemyBase.GetOnScreenEnemies().CloneListNonRecursive();

                for (int i = 0; i < enemy_clone_list.Count; ++i)
                {
                    enemy_clone_list[i].pMainEffectReceiver.ApplyEffect(lethal_damage.Clone(), false);
                }
            }
            else if (Input.GetKeyDown(KeyCode.F12))
            {
                ScreenshotUtility.CaptureScreenshot("Screenshots", FilterMode.Point);
            }

            // Updated after all checks so the next frame compares against this frame's keys. While
            // cheat mode is off the early return skips this, so the states may be stale when cheat
            // mode is turned back on.
            last_h_state_ = h_key;
            last_j_state_ = j_key;
            last_l_state_ = l_key;
            last_home_state_ = home_state;
            last_f1_state_ = f1_state;

            if (Input.GetKeyDown(KeyCode.Insert))
            {
                List<PlayerBase> players = GameManagerComponent.sSingleton.GetPlayers(false);
                // Keeps only players that have a FocusComponent, and fills each by its maximum
                // energy points.
                List<PlayerBase> alive_players = players.Where(p => p.GetComponent<FocusComponent>() != null).ToList();               
                if (alive_players.Count > 0)
                {
                    for (int i = 0; i < alive_players.Count; i++)
                        alive_players[i].GetComponent<FocusComponent>().FillFocus(alive_players[i].GetEnergyPointMax());
                }
            }
            pIsCheating = false;
        }

        /// <summary>
        /// Marks damage from the F1 kill-all as owned by the cheat category.
        /// </summary>
        public DamageOwnerCategoryEnum GetOwnerType()
        {
            return DamageOwnerCategoryEnum.Cheat;
        }

        public MonoBehaviour GetMainComponent()
        {
            return this;
        }
    }
}
