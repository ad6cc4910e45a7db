using System;
using EditorTools;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Snapping
{
    /// <summary>Which end of a connection the placed object is snapped to.</summary>
    public enum CreatingMode
    {
        Left,
        Right
    }

    /// <summary>
    /// A stretch of the bottom line of a face (in the surface's coordinates) where a placed object may stand:
    /// between the face's ends and the objects already on the face.
    /// </summary>
    public abstract class SegmentConnection
    {
        protected SegmentConnection(FaceConnection faceConnections, Segment2D segment)
        {
            FaceConnections = faceConnections;
            Segment = segment;
        }

        public Segment2D Segment { get; private set; }

        /// <summary>The connections of the face this one belongs to.</summary>
        public FaceConnection FaceConnections { get; private set; }

        /// <summary>The neighbouring connection on the side of <paramref name="mode"/> (null at the face's end).</summary>
        public SegmentConnection GetFaceConnection(CreatingMode mode)
        {
            return mode == CreatingMode.Left ? FaceConnections.GetPreviousConnection(this) : FaceConnections.GetNextConnection(this);
        }

        /// <summary>
        /// Where the mouse point <paramref name="point"/> goes when the object (centred on it) is snapped with its
        /// left or right side (<paramref name="mode"/>) to this connection's end; NaN if that side is farther than
        /// the snap distance.
        /// </summary>
        public virtual Point2D FindSnapPoint(Point2D point, RoomObjectBase lightObject, CreatingMode mode, PlacementSettings cord)
        {
            if (cord != null && !cord.IsSnappingEnabled)
                return Point2D.NaN;
            double distance = cord != null ? cord.ObjectSnapDistance : PlacementSettings.DefaultSnapDistance;
            double half = lightObject.Width / 2;
            double start = Math.Min(Segment.P1.X, Segment.P2.X), end = Math.Max(Segment.P1.X, Segment.P2.X);
            if (mode == CreatingMode.Left && Math.Abs(point.X - half - start) <= distance)
                return new Point2D(start + half, point.Y);
            if (mode == CreatingMode.Right && Math.Abs(point.X + half - end) <= distance)
                return new Point2D(end - half, point.Y);
            return Point2D.NaN;
        }

        /// <summary>The snap marks of the connection to show in the view (null: none).</summary>
        public virtual Object3D BuildChildGeometry(PlacementSettings cord)
        {
            return null;
        }
    }
}
