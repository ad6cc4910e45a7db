using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>
    /// Places an element on a side face (of a wall or a mural): OrtY is the face's normal (towards the room), OrtZ
    /// points up and OrtX = OrtY x OrtZ runs along the face from the end it starts at, so that an element's
    /// Thickness stands out of the face; Location.Z is the height above the face's bottom.
    /// </summary>
    [Serializable]
    public class SideFaceConnector : AbstractConnector
    {
        private ConstructionFace face;

        public SideFaceConnector(ConstructionFace face)
        {
            this.face = face;
            UpdateFrame();
        }

        public ConstructionFace Face
        {
            get { return face; }
        }

        public override double Length
        {
            get { return face != null ? face.Length : double.NaN; }
        }

        /// <summary>Takes the frame from the face again (after the face moved).</summary>
        public virtual void UpdateFrame()
        {
            if (face == null)
            {
                return;
            }
            Parent = face.Construction;
            Surface surface = face.Surface;
            if (surface == null)
            {
                return;
            }
            Plane plane = surface.GetPlaneAt(Point2D.Zero);
            Vector3D up = plane.OrtY;
            Vector3D normal = surface.GetNormalAt(Point2D.Zero);
            Vector3D along = normal.VectorProduct(up);
            Point3D origin = plane.Origin;
            if (along * plane.OrtX < 0 && !double.IsNaN(face.Length))
            {
                origin = surface.TransformTo3D(new Point2D(face.Length, 0));
            }
            SetGlobalFrame(origin, along, normal, up);
        }

        protected internal override void DetachSupport(List<Action> restore)
        {
            base.DetachSupport(restore);
            ConstructionFace saved = face;
            face = null;
            restore.Add(() => face = saved);
        }

        protected internal override void CopySupportFrom(AbstractConnector original)
        {
            base.CopySupportFrom(original);
            face = (original as SideFaceConnector)?.face;
        }
    }
}
