/*
 * Loads scenes by build index from the number row: keys 1 to 9 load indices 0 to 8, and key 0
 * loads index 9. Each key is checked on its own every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Priterix.mivetia {
    public class LevelChanger : MonoBehaviour
    {
        void Update()
        {
            if(Input.GetKeyDown(KeyCode.Alpha1)){
                SceneManager.LoadScene(0);
            }
            if(Input.GetKeyDown(KeyCode.Alpha2)){
                SceneManager.LoadScene(1);
            }
            if(Input.GetKeyDown(KeyCode.Alpha3)){
                SceneManager.LoadScene(2);
            }
            if(Input.GetKeyDown(KeyCode.Alpha4)){
                SceneManager.LoadScene(3);
            }
            if(Input.GetKeyDown(KeyCode.Alpha5)){
                SceneManager.LoadScene(4);
            }
            if(Input.GetKeyDown(KeyCode.Alpha6)){
                SceneManager.LoadScene(5);
            }
            if(Input.GetKeyDown(KeyCode.Alpha7)){
                SceneManager.LoadScene(6);
            }
            if(Input.GetKeyDown(KeyCode.Alpha8)){
                SceneManager.LoadScene(7);
            }
            if(Input.GetKeyDown(KeyCode.Alpha9)){
                SceneManager.LoadScene(8);
            }
            // Key 0 comes last on the number row, so it takes the index after 8 rather than 0.
            if(Input.GetKeyDown(KeyCode.Alpha0)){
                SceneManager.LoadScene(9);
            }
        }
        void Start()
        {

        }

    }
}
