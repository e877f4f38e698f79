/*
 * Declares an empty shop component with no fields or behaviour.
 */
using UnityEngine;
using Valrarel.Events;


namespace Priterix.Objects
{
public class ShopComponent : MonoBehaviour
{

    public ShopComponent() { }

}

}
