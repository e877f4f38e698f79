/*
 * Stores the place enum it is given; its click handler uses the sender-and-parameter signature and
 * has an empty body.
 */
using UnityEngine;

namespace Priterix.Morta
{
    public class PlaceClickableComponent : MonoBehaviour
    {
        MortaPlacesEnum morta_place_;

        public void InitializePlaceClickable(MortaPlacesEnum morta_place)
        {
            morta_place_ = morta_place;
        }

        public void ClickHandler(object sender, object parameters)
        {

        }
    }
}
