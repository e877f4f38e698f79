/*
 * Debug drawing helper that takes a line renderer instance from the shared prefab handle on
 * CargoComponent and sets it up as one segment from a to b with given colors and widths; the
 * single-color overload passes the same color and width to both ends.
 */
using System.Xml.Serialization;
using Valrarel.DB;
using Priterix.Castle;
using Priterix.LevelGeneration;
using Priterix.LevelGeneration.Exploration;
using Priterix.Morta;
using Priterix.SollaDor;
using UnityEngine;

namespace Priterix.Utilities
{
    public static class TestUtility
    {
        public static LineRenderer CreateLine(
            string name, Vector3 a, Vector3 b,
            Color start_color, Color end_color,
            float start_width, float end_width)
        {
            var lineRendererPrefabHandle =
                CargoComponent.sSingleton.pLineRendererPrefabHandle;

            var lineRendererInstance =
                lineRendererPrefabHandle.AcquireInstance(false);

            lineRendererInstance.name = name;

            LineRenderer line =
                lineRendererInstance.GetComponent<LineRenderer>();

            // Only positions 0 and 1 are written, so the line is a single segment from a to b when
            // the prefab's line has two positions.
            line.SetPosition(0, a);
            line.SetPosition(1, b);

            line.SetWidth(start_width, end_width);
            line.SetColors(start_color, end_color);

            // The instance is moved to the origin after the points are set; the returned renderer
            // stays owned by the caller, who must release it.
            line.transform.position = Vector3.zero;

            return line;
        }

        public static LineRenderer CreateLine(
            string name, Vector3 a, Vector3 b,
            Color color, float width)
        {
            return CreateLine(name, a, b, color, color, width, width);
        }
    }
}
