using System;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Snapping
{
    internal sealed partial class SnapConnection
    {
        public override Point2D FindSnapPoint(Point2D point, RoomObjectBase lightObject, CreatingMode mode, PlacementSettings settings)
        {
            Point2D snapped = base.FindSnapPoint(point, lightObject, mode, settings);
            Point2D p = snapped.IsNaN() ? point : snapped;
            double start = Math.Min(Segment.P1.X, Segment.P2.X), end = Math.Max(Segment.P1.X, Segment.P2.X);
            var shape = new Rectangle2D(p.X - lightObject.Width / 2, p.Y, lightObject.Width, lightObject.Height);
            if (end - start >= lightObject.Width)
                EvaluateShiftToRestrict(shape, new Rectangle2D(start, p.Y, end - start, lightObject.Height));
            if (FaceConnections.TileSnapLines != null && (settings == null || settings.IsSnappingEnabled))
                DoTileSnapping(p, shape, double.NaN);
            SnappingPos = mode == CreatingMode.Left ? Step.Begin : Step.Finish;
            if (snapped.IsNaN() && SelectedLine == null && Math.Abs(shape.CenterX - point.X) < 1e-6)
                return Point2D.NaN;
            return new Point2D(shape.CenterX, p.Y);
        }

        public override Object3D BuildChildGeometry(PlacementSettings settings)
        {
            var surface = FaceConnections.Face.Surface as PlaneSurface;
            return surface == null ? null : GetSnapGeometry(surface);
        }
    }
}
