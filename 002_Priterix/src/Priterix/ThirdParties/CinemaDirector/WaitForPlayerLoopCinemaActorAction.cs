/*
 * Cutscene action that holds playback in a loop until PlayersReached is called. Trigger places the
 * characters at start_positions_, and in play mode also shows the player objects and hides the
 * matching entities. Each UpdateTime runs CheckLoop: once time reaches EndTime, the cutscene is
 * rewound to Firetime unless the players reached the target or is_editor_mode_ is set, in which
 * case entities are shown again and players hidden. GetCharacters picks the characters from the
 * game manager in play mode, or from the parent sequence's runtime track groups otherwise.
 * ResetPlayersReached clears the flag for another wait.
 */
using UnityEngine;
using CinemaDirector;
using Priterix.GameManager;
using Priterix.Player;
using Priterix.Narrative;
using Priterix.Utilities;

namespace Priterix.ThirdParties.CinemaDirector
{
    public class WaitForPlayerLoopCinemaActorAction : CinemaActorAction
    {
        [SerializeField]
        private bool is_editor_mode_;
        [SerializeField]
        private Transform[] start_positions_;
        /// <summary>
        /// Exposed through pFinishPositions and not used by this class itself.
        /// </summary>
        [SerializeField]
        private Transform[] finish_positions_;
        /// <summary>
        /// Set by PlayersReached; while false, each pass over EndTime rewinds the cutscene.
        /// </summary>
        private bool is_player_reached_target_ = false;

        public Transform[] pStartPositions
        {
            get
            {
                return start_positions_;
            }
        }
        public Transform[] pFinishPositions
        {
            get
            {
                return finish_positions_;
            }
        }
        public override void UpdateTime(GameObject Actor, float time, float deltaTime)
        {
            CheckLoop(time);
        }
        /// <summary>
        /// Left empty, so scrubbing does not reposition characters or trigger a rewind.
        /// </summary>
        public override void SetTime(GameObject Actor, float time, float deltaTime)
        {
            
        }

        public override void Trigger(GameObject Actor)
        {
            if (Application.isPlaying)
            {
                SetVisibility(true, false);
                SetPositions();
            }
            else
            {
                SetPositions();
            }
        }

        /// <summary>
        /// float.MaxValue always passes the EndTime test, so ending the action still either
        /// releases the characters or rewinds when the players have not reached the target.
        /// </summary>
        public override void End(GameObject Actor)
        {
            CheckLoop(float.MaxValue);
        }

        /// <summary>
        /// Returns true only when it rewound the cutscene; the callers here ignore the result.
        /// </summary>
        private bool CheckLoop(float time)
        {
            if (time >= EndTime)
            {
                if (is_player_reached_target_)
                {
                    SetPositions();
                    SetVisibility(false, true);
                    return false;
                }
                else if (is_editor_mode_)
                {
                    SetVisibility(false, true);
                    return false;
                }
                else
                {
                    // Jumping back to the action's Firetime is what forms the loop: for Firetime 2
                    // and EndTime 5, playback reaching 5 returns to 2 and repeats.
                    Cutscene.SetRunningTime(this.Firetime);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both arrays always have the same length, so SetVisibility can index them together.
        /// </summary>
        private void GetCharacters(out EntityComponent[] entity_components, out PlayerBase[] players)
        {
            if (Application.isPlaying && !is_editor_mode_)
            {
                System.Collections.Generic.List<PlayerBase> player_list = GameManagerComponent.sSingleton.GetPlayers(false);
                int player_count = player_list.Count;
                entity_components = new EntityComponent[player_count];
                players = new PlayerBase[player_count];

                for (int i = 0; i < player_count; ++i)
                {
                    players[i] = player_list[i].GetComponent<PlayerBase>();
                    entity_components[i] = EntityContainerComponent.sSingleton.GetEntity(players[i].pPlayerDescription.pPlayerCharacterEnum.GetEntityEnum());
                }
            }
            else
            {
                // Takes one entity per distinct runtime index, from the Actor of the first group
                // with that index; groups with indices 0, 1, 0 yield two entities. All players
                // stay null here.
                CinemaDirectorSequenceComponent sequence_comp = GetComponentInParent<CinemaDirectorSequenceComponent>();
                System.Collections.Generic.List<CinemaDirectorActorRuntimeEntityIndexPair> runtime_track_groups = sequence_comp.pRuntimeTrackGroups;
                System.Collections.Generic.List<int> entity_indices = new System.Collections.Generic.List<int>();
                System.Collections.Generic.List<EntityComponent> temp_entities = new System.Collections.Generic.List<EntityComponent>();

                for (int i = 0; i < runtime_track_groups.Count; ++i)
                {
                    int entity_index= runtime_track_groups[i].pPair2;

                    if (entity_indices.Contains(entity_index))
                        continue;

                    Transform track_transform = runtime_track_groups[i].pPair1.Actor;
                    EntityComponent entity_comp = track_transform.GetComponent<EntityComponent>();
                    temp_entities.Add(entity_comp);
                    entity_indices.Add(entity_index);
                }

                int entities_count = temp_entities.Count;
                entity_components = new EntityComponent[entities_count];
                players = new PlayerBase[entities_count];

                for (int i = 0; i < entities_count; ++i)
                {
                    players[i] = null;
                    entity_components[i] = temp_entities[i];
                }
            }
        }

        private void SetVisibility(bool player_visibility, bool entity_visibility)
        {
            EntityComponent[] entity_components;
            PlayerBase[] players;

            GetCharacters(out entity_components, out players);
            
            for(int i = 0, iend = players.Length; i < iend; ++i)
            {
                if (players[i] != null)
                {
                    players[i].gameObject.SetActive(player_visibility);
                }
                // Shadow visibility is always turned off; the entity's main and light visibility
                // follow entity_visibility.
                entity_components[i].SetVisibility(entity_visibility, false, entity_visibility);
            }
        }

        private void SetPositions()
        {
            EntityComponent[] entity_components;
            PlayerBase[] players;

            GetCharacters(out entity_components, out players);

            for (int i = 0, iend = entity_components.Length; i < iend; ++i)
            {
                // start_positions_ must hold at least as many entries as there are characters,
                // matched by position in the array.
                entity_components[i].transform.position = start_positions_[i].position;
            }
        }

        /// <summary>
        /// Lets the loop end the next time the cutscene reaches EndTime.
        /// </summary>
        public void PlayersReached()
        {
            is_player_reached_target_ = true;
        }

        public void ResetPlayersReached()
        {
            is_player_reached_target_ = false;
        }
    }
}
