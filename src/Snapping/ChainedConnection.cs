/*
 * A segment connection with no snapping or drawing of its own: snap queries go to whatever
 * GetFaceConnection returns for the creating mode, and NaN comes back when that is null.
 */
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D.Objects3d;

namespace Snapping {
    internal sealed class ChainedConnection : SegmentConnection {
        public ChainedConnection(FaceConnection faceConnections, Segment2D segment) :
            base(faceConnections, segment) {
        }

        public override Point2D FindSnapPoint(Point2D point, RoomObjectBase lightObject, CreatingMode mode, PlacementSettings settings) {
            var fc = GetFaceConnection(mode);
            if (fc == null)
                return Point2D.NaN;
            return fc.FindSnapPoint(point, lightObject, mode, settings);
        }

        /// <summary>
        /// Returning null adds nothing, since FaceConnection.BuildGeometry skips null children.
        /// </summary>
        public override Object3D BuildChildGeometry(PlacementSettings settings) {
            return null;
        }
    }
}
