/*
 * A segment of a face connection along which objects are placed. The creation mode chooses the
 * previous or next neighboring connection, and it also decides which end of the segment a snap
 * pulls toward. Subclasses may override snapping and child geometry; the default child geometry is
 * null.
 */
using System;
using EditorTools;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Snapping
{
    public enum CreatingMode
    {
        Left,
        Right
    }

    public abstract class SegmentConnection
    {
        protected SegmentConnection(FaceConnection faceConnections, Segment2D segment)
        {
            FaceConnections = faceConnections;
            Segment = segment;
        }

        public Segment2D Segment { get; private set; }

        public FaceConnection FaceConnections { get; private set; }

        public SegmentConnection GetFaceConnection(CreatingMode mode)
        {
            return mode == CreatingMode.Left ? FaceConnections.GetPreviousConnection(this) : FaceConnections.GetNextConnection(this);
        }

        public virtual Point2D FindSnapPoint(Point2D point, RoomObjectBase lightObject, CreatingMode mode, PlacementSettings settings)
        {
            // NaN means no snap. Null settings still allow snapping, with the default snap
            // distance.
            if (settings != null && !settings.IsSnappingEnabled)
                return Point2D.NaN;
            double distance = settings != null ? settings.ObjectSnapDistance : PlacementSettings.DefaultSnapDistance;
            double half = lightObject.Width / 2;
            double start = Math.Min(Segment.P1.X, Segment.P2.X), end = Math.Max(Segment.P1.X, Segment.P2.X);
            // Left mode aligns the object's left edge with the lower X end of the segment. For
            // example, with start 100, width 60, distance 10 and point X 135, |135-30-100| = 5, so
            // X snaps to 130. Right mode mirrors this at the upper end.
            if (mode == CreatingMode.Left && Math.Abs(point.X - half - start) <= distance)
                return new Point2D(start + half, point.Y);
            if (mode == CreatingMode.Right && Math.Abs(point.X + half - end) <= distance)
                return new Point2D(end - half, point.Y);
            return Point2D.NaN;
        }

        public virtual Object3D BuildChildGeometry(PlacementSettings settings)
        {
            return null;
        }
    }
}
