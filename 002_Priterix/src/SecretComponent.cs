/*
 * Tracks every secret in the level in two static lists: one of all unrevealed secrets and one of
 * those currently seen by a camera. When a secret is revealed, a reward is spawned in its place.
 */
using System.Collections.Generic;
using UnityEngine;

using Valrarel.Handle;

public class SecretComponent : MonoBehaviour
{

    // prefab of gold chest etc
    public PrefabHandle secretReward;

    /// <summary>
    /// Static, so the list is shared by all instances and kept across scene loads until
    /// ClearSecretLists empties it.
    /// </summary>
    public static List<SecretComponent> levelSecretsList = new List<SecretComponent>();
    public static List<SecretComponent> levelSecretsOnScreenList = new List<SecretComponent>();

    public static void ClearSecretLists()
    {
        levelSecretsList.Clear();
        levelSecretsOnScreenList.Clear();
    }

    private void Awake()
    {
        levelSecretsList.Add(this);
    }


    // if its visible on the players screen
    private void OnBecameVisible()
    {
        levelSecretsOnScreenList.Add(this);
    }

    private void OnBecameInvisible()
    {
        levelSecretsOnScreenList.Remove(this);
    }

    public bool IsEnable()
    {
        return gameObject.activeInHierarchy;
    }

    public void RevealSecret()
    {
        // Inactive secrets do nothing, so a revealed secret, which deactivates itself, cannot
        // spawn a second reward.
        if (IsEnable())
        {

            // get instance
            GameObject newReward = secretReward.AcquireInstance();
            newReward.transform.position = this.transform.position;

            // remove from level list
            levelSecretsList.Remove(this);

            // Disable this.
            this.gameObject.SetActive(false);

        }
    }
}
