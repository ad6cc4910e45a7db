/*
 * Finds which walls of a level block others as seen from a camera, working on the floor plan only.
 * For each wall, BuildWallNodes measures the angles of both ends from the camera's view direction
 * in the XY plane and records their squared distances. ComputeOcclusion then checks each pair of
 * walls in front of the camera, using TryGetOverlap on their angle ranges. Where two walls
 * overlap, it writes into the farther wall's WallNode how much of that wall is covered.
 */
using System;
using System.Linq;
using Priteza.Geom3D;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using PritezaMath;

namespace Rendering
{
    public static class WallVisibility
    {
        /// <summary>
        /// Returns null rather than an empty array when the level has no walls. Otherwise it
        /// returns one node per wall, in the same order as level.Walls.
        /// </summary>
        public static WallNode[] BuildWallNodes(Level level, Camera camera)
        {
            int wallCount = level.Walls.Count;
            if (wallCount <= 0)
                return null;

            WallNode[] nodes = new WallNode[wallCount];

            Point2D eye = camera.Location.ToPointXY();
            // The view direction is the unit vector (0, -1) turned by the camera's pan, so a pan
            // of zero looks along negative Y.
            Vector2D viewDirection = new Vector2D(0, -1).Rotate(camera.Pan);

            double[] maxAngles = new double[wallCount]; //najwyższy kąt ściany od wektora "patrzącego"  
            double[] minAngles = new double[wallCount]; //najniższy kąt ściany od wektora "patrzącego"
            double[] maxAngleDistSqr = new double[wallCount]; //kwadrat odległości od punktu ściany o najwyższym kącie
            double[] minAngleDistSqr = new double[wallCount]; //kwadrat odległości od punktu ściany o najniższym kącie

            for (int index = 0; index < level.Walls.Count; ++index)
            {
                Wall wall = level.Walls[index];

                Point2D startPoint = wall.StartPoint;
                Point2D endPoint = wall.EndPoint;

                Vector2D toStart = startPoint - eye;
                double startAngle = viewDirection.GetAngle(toStart);
                Vector2D toEnd = endPoint - eye;
                double endAngle = viewDirection.GetAngle(toEnd);

                bool isBehind = Math.Abs(startAngle) > Math.PI / 2 || Math.Abs(endAngle) > Math.PI / 2; //gdy któryś z kątów jest większy niż 90 st, ściana jest traktowana jako znajdująca się za kamerą

                nodes[index] = new WallNode { Wall = wall, OcclusionRatios = new double[wallCount], IsBehindCamera = isBehind };

                // The ends are sorted by angle so each wall is an interval [min, max] whose bounds
                // keep their own end's distance for the interpolation in ComputeOcclusion.
                if (startAngle > endAngle)
                {
                    maxAngles[index] = startAngle;
                    maxAngleDistSqr[index] = eye.DistanceSqr(startPoint);
                    minAngles[index] = endAngle;
                    minAngleDistSqr[index] = eye.DistanceSqr(endPoint);
                }
                else
                {
                    maxAngles[index] = endAngle;
                    maxAngleDistSqr[index] = eye.DistanceSqr(endPoint);
                    minAngles[index] = startAngle;
                    minAngleDistSqr[index] = eye.DistanceSqr(startPoint);
                }
            }

            //wyszukiwanie zachodzących na siebie obszarów
            for (int index = 0; index < wallCount; ++index)
                ComputeOcclusion(nodes, maxAngles, minAngles, maxAngleDistSqr, minAngleDistSqr, index);

            return nodes;
        }

        /// <summary>
        /// Skips walls behind the camera. It pairs index only with higher indices, so each pair is
        /// tested once across the calls from BuildWallNodes.
        /// </summary>
        private static void ComputeOcclusion(WallNode[] nodes, double[] maxAngles, double[] minAngles, double[] maxAngleDistSqr, double[] minAngleDistSqr, int index)
        {
            if (nodes[index].IsBehindCamera)
                return;

            for (int other = index + 1; other < nodes.Length; ++other)
            {
                double overlapUpper; //górna granica wspólnego przedziału kątów obu ścian
                double overlapLower; //dolna granica wspólnego przedziału kątów obu ścian

                if (other != index && !nodes[other].IsBehindCamera && TryGetOverlap(maxAngles, minAngles, index, other, out overlapUpper, out overlapLower)) //ściany mogą na siebie zachodzić
                {
                    // A wall seen edge-on has max equal to min. Its upper bound then takes the
                    // max-end distance (alpha 1) and its lower bound the min-end distance (alpha
                    // 0), which avoids dividing by zero.
                    double alpha = maxAngles[index] == minAngles[index] ? 1 : (overlapUpper - minAngles[index]) / (maxAngles[index] - minAngles[index]); //alpha wartosci interpolacji overlapUpper pomiędzy minAngles[index] i maxAngles[index]
                    double indexUpperDist = PritezaMath.MathF.Lerp(minAngleDistSqr[index], maxAngleDistSqr[index], alpha);

                    alpha = maxAngles[index] == minAngles[index] ? 0 : (overlapLower - minAngles[index]) / (maxAngles[index] - minAngles[index]);
                    double indexLowerDist = PritezaMath.MathF.Lerp(minAngleDistSqr[index], maxAngleDistSqr[index], alpha);

                    alpha = maxAngles[other] == minAngles[other] ? 1 : (overlapUpper - minAngles[other]) / (maxAngles[other] - minAngles[other]);
                    double otherUpperDist = PritezaMath.MathF.Lerp(minAngleDistSqr[other], maxAngleDistSqr[other], alpha);

                    alpha = maxAngles[other] == minAngles[other] ? 0 : (overlapLower - minAngles[other]) / (maxAngles[other] - minAngles[other]);
                    double otherLowerDist = PritezaMath.MathF.Lerp(minAngleDistSqr[other], maxAngleDistSqr[other], alpha);

                    // The wall with the smaller sum of squared distances at the two overlap bounds
                    // counts as nearer. On a tie, index is treated as the hidden one. The ratio is
                    // the overlap width over the hidden wall's width. For example, for near [-0.2,
                    // 0.2] and far [0, 0.6], the overlap is [0, 0.2], so the ratio is 0.2 / 0.6 ≈
                    // 0.33.
                    if (indexUpperDist + indexLowerDist < otherUpperDist + otherLowerDist) //ściana index jest bliżej
                        nodes[other].OcclusionRatios[index] = maxAngles[other] == minAngles[other] ? 1 : (overlapUpper - overlapLower) / (maxAngles[other] - minAngles[other]); //zasłanianie ściany other
                    else
                        nodes[index].OcclusionRatios[other] = maxAngles[index] == minAngles[index] ? 1 : (overlapUpper - overlapLower) / (maxAngles[index] - minAngles[index]); //zasłanianie ściany index
                }
            }
        }

        /// <summary>
        /// The ranges count as overlapping only when they share a stretch of positive width. Ranges
        /// that merely touch at one angle return false, with both bounds set to zero.
        /// </summary>
        private static bool TryGetOverlap(double[] maxAngles, double[] minAngles, int first, int second, out double overlapUpper, out double overlapLower)
        {
            double firstMin = minAngles[first];
            double firstMax = maxAngles[first];
            double secondMin = minAngles[second];
            double secondMax = maxAngles[second];

            if (!(firstMin >= secondMax) && !(firstMax <= secondMin) || !(secondMax >= firstMin) && !(secondMin <= firstMax)) //przedziały kątów obu ścian mają część wspólną
            {
                overlapUpper = Math.Min(firstMax, secondMax);
                overlapLower = Math.Max(firstMin, secondMin);

                return true;
            }

            overlapUpper = overlapLower = 0;
            return false;
        }
    }


    /// <summary>
    /// Klasa pomocnicza do optymalizacji wirtualizacji ścian
    /// </summary>
    public class WallNode
    {
        /// <summary>
        /// The wall whose end angles were measured for this node.
        /// </summary>
        public Wall Wall;
        /// <summary>
        /// Has one entry per wall in the level. Entry j holds the share of this wall's angle range
        /// hidden by the nearer wall j. It stays zero when wall j does not overlap this wall, or is
        /// farther away.
        /// </summary>
        public double[] OcclusionRatios;
        /// <summary>
        /// True when either end lies more than 90 degrees from the view direction. Such walls take
        /// no part in the occlusion pass.
        /// </summary>
        public bool IsBehindCamera;
    }
}
