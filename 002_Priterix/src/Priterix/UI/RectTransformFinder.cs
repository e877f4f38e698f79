/*
 * Parameterless callback shape that returns a RectTransform on demand.
 */
using UnityEngine;

namespace Priterix.UI
{
    public delegate RectTransform RectTransformFinder();
}
