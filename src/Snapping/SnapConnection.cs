/*
 * A segment connection that snaps the placed object's shape to tile lines and draws the chosen
 * line as a highlight. Changes to the selected line or snapping position invalidate the owning
 * FaceConnection's geometry cache, so the highlight is rebuilt on the next BuildGeometry.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework.Skin;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Snapping {
    internal sealed partial class SnapConnection : SegmentConnection {
        private const double snapDist = 3d;
        private Line2D m_SelectedLine;
        private Step m_SnappingPos;

        public SnapConnection(FaceConnection faceConnections, Segment2D segment) :
            base(faceConnections, segment) {
        }

        /// <summary>
        /// Shifts the shape horizontally back inside the allowed area; if it overflows both sides,
        /// the MinX correction wins because it is applied last. For an area 0..300 and a shape
        /// 250..350, res is -50 and the shape moves to 200..300.
        /// </summary>
        private static void EvaluateShiftToRestrict(Rectangle2D shape, RectangularShape objectMovedArea) {
            double res = 0;
            if (shape.MaxX > objectMovedArea.MaxX)
                res = objectMovedArea.MaxX - shape.MaxX;
            if (shape.MinX < objectMovedArea.MinX)
                res = objectMovedArea.MinX - shape.MinX;
            if (Math.Abs(res) > 0)
                shape.Translate(res, 0);
        }

        private Object3D GetSnapGeometry(PlaneSurface surface) {
            var mat = new Priteza.Datamodel.Materials.Material(System.Drawing.Color.FromArgb(255, ColorSchema.SnappingColor))
                { };
            mat.SetParameter("Ambient", 1f);
            var group = new Object3DGroup();
            if (m_SelectedLine != null) {
                // The highlight is lifted along the plane normal by the greatest surface thickness
                // sampled at both ends and the centre, plus 1.5, so it sits above the surface.
                var maxThickness =
                    Math.Max(Math.Max(surface.GetThickness(m_SelectedLine.GetP1(), false), surface.GetThickness(m_SelectedLine.GetP2(), false)),
                        surface.GetThickness(m_SelectedLine.GetCenterPoint(), false));

                var globalP1 = FaceConnections.Face.Surface.TransformTo3D(m_SelectedLine.GetP1()) + surface.GlobalPlane.Normal * (maxThickness + 1.5);
                var globalP2 = FaceConnections.Face.Surface.TransformTo3D(m_SelectedLine.GetP2()) + surface.GlobalPlane.Normal * (maxThickness + 1.5);

                group.Children.Add(
                    new MaterialObejct3D(mat,
                        new Line3DEntity(globalP1, globalP2, 9,
                                true)
                            .Geometry));
            }
            return group;
        }

        private Line2D SelectedLine {
            get => m_SelectedLine;
            set {
                // Assigning the same instance does nothing, so the cache is cleared only on a real
                // change.
                if (ReferenceEquals(m_SelectedLine, value))
                    return;
                m_SelectedLine = value;
                FaceConnections.InvalidateCache();
            }
        }

        private Step SnappingPos {
            get => m_SnappingPos;
            set {
                if (m_SnappingPos == value)
                    return;
                m_SnappingPos = value;
                FaceConnections.InvalidateCache();
            }
        }

        /// <summary>
        /// Clears any previous selection, then takes the tile line nearest proj. The shape moves
        /// only if that line's centre X is within 25 of the shape's centre, or of
        /// restrainedCenterPointX when that is not NaN. With the centre at 110 and a line at X 100,
        /// diff is -10 and the shape shifts left by 10.
        /// </summary>
        private void DoTileSnapping(Point2D proj, Rectangle2D shape, double restrainedCenterPointX) {
            SelectedLine = null;
            // Get nearest line
            var nearestLine = ShapeTools.SearchNearestLine(FaceConnections.TileSnapLines, proj);
            if (ReferenceEquals(nearestLine, null) || nearestLine.IsNaN())
                return;
            var centerX = double.IsNaN(restrainedCenterPointX) ? shape.CenterX : restrainedCenterPointX;
            var diff = nearestLine.GetCenterPoint().X - centerX;
            if (Math.Abs(diff) < 25d) {
                shape.Translate(diff, 0);
                SelectedLine = nearestLine;
            }
        }
    }
}
