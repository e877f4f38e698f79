/*
 * Hides enemies at a dark corpse and spawns them when the corpse is reached. RegisterCorpse moves
 * this object to the center of the corpse's sprite and sorts the enemy size into a small or big
 * kind. The acquired handler plays "Wait", turns the trigger off and picks a random delay. Update
 * then parents the corpse here and turns the trigger on once that delay has passed. Entering the
 * trigger plays the spawning animation for the size kind. SpawnEnemy places the rolled enemies on
 * the spawn points in turn and turns the trigger off again.
 */
using Valrarel;
using Valrarel.Utilities;
using UnityEngine;
using Priterix;
using Priterix.Enemy;
using Priterix.LevelGeneration.Smith;

public class DarkCorpseSpawner : MonoBehaviour
{
    #region Types
    /// <summary>
    /// Coarse size kind that picks which spawning animation plays: Small and Medium enemies map to
    /// Small, Big and Huge map to Big.
    /// </summary>
    private enum Type
    {
        Small,
        Big
    }
    #endregion

    #region Private Fields
    [SerializeField]
    private Collider2D trigger_;

    [SerializeField]
    private RangeValue activation_delay_;

    [SerializeField]
    private Animator corruption_animator_;

    [SerializeField]
    private Transform[] spawn_positions_;

    [SerializeField]
    private DarkCorpseParametersAsset default_parameters_;

    /// <summary>
    /// Stays at its default, Small, if RegisterCorpse gets a size outside the four it checks.
    /// </summary>
    private Type type_;
    private GameObject corpse_;
    private float start_time_;
    /// <summary>
    /// Goes false on acquisition and back to true in Update once the delay has elapsed, so
    /// activation runs only once per acquisition.
    /// </summary>
    private bool is_active_;
    private float active_time_;
    #endregion

    #region Public members
    /// <summary>
    /// Must run before the activation delay elapses, because Update reparents corpse_ at that
    /// point.
    /// </summary>
    public void RegisterCorpse(GameObject corpse, EnemySize size)
    {
        corpse_ = corpse;

        // Uses the sprite's world-space bounds center rather than the corpse's pivot, so the
        // spawner sits on the visible middle of the body.
        Vector3 corpse_position = corpse.GetComponent<SpriteRenderer>().bounds.center;
        transform.position = corpse_position;

        if (size == EnemySize.Small ||
            size == EnemySize.Medium)
        {
            type_ = Type.Small;
        }
        else if (size == EnemySize.Big ||
                 size == EnemySize.Huge)
        {
            type_ = Type.Big;
        }
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// Dark corpse is aquired
    /// </summary>
    /// <param name="sender">Event sender, simply forwarded.</param>
    /// <param name="parameter">Event parameter, simply forwarded.</param>
    private void OnAquired_EventHandler(object sender, object parameter)
    {
        corruption_animator_.Play("Wait");
        trigger_.enabled = false;

        is_active_ = false;
        // Start time and random delay together set when Update activates the spawner: if the level
        // time is 12 and the delay rolls 1.5, the trigger comes on at time 13.5 or later.
        start_time_ = Time.pLevel.pTime;
        active_time_ = activation_delay_.GetRandomFloat();
    }
    #endregion

    #region Methods
    private void SpawnEnemy(int count_multiplier)
    {
        DarkCorpseParametersAsset dark_corpse_parameters = null;

        // The level's loaded parameters take precedence; default_parameters_ is used when there is
        // no loader or it gives none.
        if (SmithPassDataLoader.sSingleton != null)
        {
            dark_corpse_parameters = SmithPassDataLoader.sSingleton.pDarkCorpseParameters;
        }

        if (dark_corpse_parameters == null)
        {
            dark_corpse_parameters = default_parameters_;
        }

        InstantiatorHandleCountPair pair = dark_corpse_parameters.GetRandomEnemyCountPair();

        // pPair2 is the rolled enemy count and count_multiplier repeats each of them, so the total
        // is their product.
        for (int i = 0; i < pair.pPair2; i++)
        {
            for (int j = 0; j < count_multiplier; ++j)
            {
                GameObject enemy = pair.pPair1.AcquireInstance(false);
                enemy.GetComponent<EnemyBase>().pIsSpawned = true;
                // Flattened index modulo the point count cycles through the spawn points: with 2
                // enemies, multiplier 3 and 4 points, the indices 0 to 5 land on points 0, 1, 2,
                // 3, 0, 1.
                enemy.transform.position = spawn_positions_[(i * count_multiplier + j) % spawn_positions_.Length].position;
            }
        }

        // Turns the trigger off after spawning so the same activation cannot set off a second
        // spawn.
        trigger_.enabled = false;
    }
    #endregion

    #region Unity functions
    //---------------------------------------------------------------------
    private void Update()
    {
        if (!is_active_ && Time.pLevel.pTime - start_time_ >= active_time_)
        {
            is_active_ = true;
            corpse_.transform.SetParent(gameObject.transform);
            trigger_.enabled = true;
        }
    }
    //---------------------------------------------------------------------
    private void OnEnterTrigger_EventHandler(object sender, object parameter)
    {
        if (type_ == Type.Small)
        {
            corruption_animator_.Play("Small Spawning");
        }
        else if (type_ == Type.Big)
        {
            corruption_animator_.Play("Big Spawning");
        }
    }
    //---------------------------------------------------------------------
    private void OnDrawGizmos()
    {
        for (int i = 0; i < spawn_positions_.Length; i++)
        {
            Gizmos.color = Color.red;
            // Draws a small red wire sphere at each spawn point in the editor so the points can be
            // placed by eye.
            Gizmos.DrawWireSphere(spawn_positions_[i].position, 0.1f);
        }
    }
    //---------------------------------------------------------------------
    #endregion
}
