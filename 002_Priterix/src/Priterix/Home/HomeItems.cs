/*
 * Once, at Start, switches decorative objects under the home loitering object on or off according
 * to inspector flags.
 */
using UnityEngine;

namespace Priterix.Home{
    public class HomeItems : MonoBehaviour {
        [SerializeField] public bool
        grandmaBarrel = true,
        grandmaTable = true,
        grandmaBed = true,
        grandmaMech = true,
        grandmaLight = true,
        grandmaDots = true,
        exitDoorClose = true,
        exitDoorOpen = true,
        outdoorWall = true,
        overlay = true;

        private void Start(){
            // Relies on HomeLoiteringManager having set its singleton in Awake; each path below is
            // looked up under that object, and a missing path makes the .gameObject access throw.
            GameObject home_loitering = HomeLoiteringManager.sSingleton.gameObject;

            home_loitering.transform.FindChild("Grandma/Objects/Barrel").gameObject.SetActive(grandmaBarrel);
            home_loitering.transform.FindChild("Grandma/Objects/Table").gameObject.SetActive(grandmaTable);
            home_loitering.transform.FindChild("Grandma/Objects/Mech").gameObject.SetActive(grandmaMech);
            home_loitering.transform.FindChild("Grandma/Light").gameObject.SetActive(grandmaLight);
            home_loitering.transform.FindChild("Grandma/Dots").gameObject.SetActive(grandmaDots);
        }
    }
}
