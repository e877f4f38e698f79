/*
 * Declares a static sSingleton property whose setter is private, so only this class can assign it.
 */
using UnityEngine;
using Priterix.LevelGeneration.Exploration;
using Valrarel.Utilities;

namespace Priterix.LevelGeneration.Link
{
    public class LinkMatrixPassStaticDataContainer : MonoBehaviour
    {
        public static LinkMatrixPassStaticDataContainer sSingleton { get; private set; }
    }
}
