/*
 * Subclasses set the connector frame through SetFrame, or through SetGlobalFrame when they start
 * from world coordinates. Matrix then places the element within that frame. Copy is shallow,
 * ToGlobal produces a parentless copy expressed in world space, and DetachSupport and
 * CopySupportFrom let copying cut the parent link and restore it later.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    // Places an element on its support. The base frame (Origin, OrtX, OrtY, OrtZ) lies in the coordinates of Parent
    // (the level's when Parent is null): OrtX runs along the support, OrtY away from it, OrtZ up. Location is the
    // element's position in that frame and RotationZ (degrees) its turn about OrtZ; Matrix maps the element's own
    // coordinates to Parent's, with Location and RotationZ only while SupportLocation and SupportRotation are set.
    [Serializable]
    public abstract class AbstractConnector
    {
        private RoomElement parent;

        protected AbstractConnector()
        {
            Origin = Point3D.Zero;
            OrtX = Vector3D.OrtX;
            OrtY = Vector3D.OrtY;
            OrtZ = Vector3D.OrtZ;
            SupportLocation = true;
            SupportRotation = true;
        }

        public RoomElement Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public Point3D Origin { get; protected set; }

        public Vector3D OrtX { get; protected set; }

        public Vector3D OrtY { get; protected set; }

        public Vector3D OrtZ { get; protected set; }

        public Point3D Location { get; set; }

        // Degrees about OrtZ.
        public double RotationZ { get; set; }

        public bool SupportLocation { get; set; }

        public bool SupportRotation { get; set; }

        public virtual double Length
        {
            // NaN by default, for connectors that have no length.
            get { return double.NaN; }
        }

        public Matrix4D BaseMatrix
        {
            get
            {
                Matrix4D m = new Matrix4D(OrtX.X, OrtX.Y, OrtX.Z, OrtY.X, OrtY.Y, OrtY.Z, OrtZ.X, OrtZ.Y, OrtZ.Z);
                m[3, 0] = Origin.X;
                m[3, 1] = Origin.Y;
                m[3, 2] = Origin.Z;
                return m;
            }
        }

        public Matrix4D Matrix
        {
            get
            {
                Matrix4D m = BaseMatrix;
                // A NaN Location skips the translation, and a zero RotationZ skips the rotation;
                // for example, 90 degrees becomes π/2 radians.
                if (SupportLocation && !Location.IsNaN())
                {
                    m.Translate(Location.X, Location.Y, Location.Z);
                }
                if (SupportRotation && RotationZ != 0)
                {
                    m.Transform(Matrix4D.BuildRotationZ(RotationZ * Math.PI / 180));
                }
                return m;
            }
        }

        public Matrix4D InversedMatrix
        {
            get { return Matrix.Inverse; }
        }

        protected void SetFrame(Point3D origin, Vector3D ortX, Vector3D ortY, Vector3D ortZ)
        {
            // Only the lengths of the axes are corrected, so callers must pass axes that are
            // already perpendicular.
            ortX.Normalize();
            ortY.Normalize();
            ortZ.Normalize();
            Origin = origin;
            OrtX = ortX;
            OrtY = ortY;
            OrtZ = ortZ;
        }

        protected void SetGlobalFrame(Point3D origin, Vector3D ortX, Vector3D ortY, Vector3D ortZ)
        {
            // Converts from world space into Parent's coordinates, so Parent has to be set before
            // this call; CeilingConnector assigns it first.
            if (Parent != null)
            {
                Matrix4D inverse = Parent.GlobalMatrix.Inverse;
                origin = inverse.Transform(origin);
                ortX = inverse.Transform(ortX);
                ortY = inverse.Transform(ortY);
                ortZ = inverse.Transform(ortZ);
            }
            SetFrame(origin, ortX, ortY, ortZ);
        }

        public AbstractConnector Copy()
        {
            // A shallow clone, so the copy shares the Parent reference.
            return (AbstractConnector)MemberwiseClone();
        }

        public AbstractConnector ToGlobal()
        {
            // Location and RotationZ are kept unchanged, still relative to the frame, which is now
            // expressed in world space.
            AbstractConnector result = Copy();
            if (Parent != null)
            {
                Matrix4D m = Parent.GlobalMatrix;
                result.Origin = m.Transform(Origin);
                result.OrtX = m.Transform(OrtX);
                result.OrtY = m.Transform(OrtY);
                result.OrtZ = m.Transform(OrtZ);
                result.Parent = null;
            }
            return result;
        }

        protected internal virtual void DetachSupport(List<Action> restore)
        {
            RoomElement saved = parent;
            parent = null;
            // The queued action reattaches the saved parent when the restore list is replayed.
            restore.Add(() => parent = saved);
        }

        protected internal virtual void CopySupportFrom(AbstractConnector original)
        {
            parent = original.parent;
        }
    }
}
