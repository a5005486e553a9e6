// Stand-in for Vectrosity, the line-drawing plug-in that the join-the-dots game draws its line with.
// Draw keeps the segments it would draw; nothing is rendered.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous, Discrete }

    public enum Joins { None, Fill, Weld }

    public class VectorLine
    {
        readonly Vector2[] points;

        public int minDrawIndex;
        public int maxDrawIndex;

        /// <summary>
        /// Host side: the segments of the last Draw, in screen points.
        /// </summary>
        public readonly List<Vector2[]> Segments = new List<Vector2[]>();

        /// <summary>
        /// The line draws from the given array, so later changes to it show at the next Draw.
        /// </summary>
        public VectorLine(string name, Vector2[] points, Material material, float width, LineType lineType,
            Joins joins)
        {
            this.points = points;
            maxDrawIndex = points.Length - 1;
        }

        /// <summary>
        /// The polyline through the points from minDrawIndex to maxDrawIndex.
        /// </summary>
        public void Draw()
        {
            Segments.Clear();
            for (int i = minDrawIndex; i < maxDrawIndex && i + 1 < points.Length; i++)
            {
                Segments.Add(new[] { points[i], points[i + 1] });
            }
        }

        public void ZeroPoints()
        {
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Vector2.zero;
            }
        }
    }
}
