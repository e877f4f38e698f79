/*
 * Contract for computing an integer sprite sorting order, with a settable validity flag.
 */
using UnityEngine;

namespace Priterix.RenderOrder
{
    public interface ISpriteRendererOrderCalculator
    {
        int Calculate();
        bool pIsValid { get; set; }
    }
}
