/*
 * A room element made of ConstructionFace objects, each wrapping a Surface. The faces are kept in
 * insertion order and returned as the element's children. The bounding box maps the 2D bounds of
 * each face's full area onto its surface in 3D and then through a matrix; GetBoundingBox runs that
 * same walk with the global matrix.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public abstract class Construction : RoomElement
    {
        /// <summary>
        /// Only AddFace appends here. A subclass that overrides AllFaces changes what every method
        /// in this class walks.
        /// </summary>
        private readonly List<ConstructionFace> faces = new List<ConstructionFace>();

        public virtual List<ConstructionFace> AllFaces
        {
            get { return faces; }
        }

        public IEnumerable<Surface> AllSurfaces
        {
            get
            {
                foreach (ConstructionFace face in AllFaces)
                {
                    yield return face.Surface;
                }
            }
        }

        // The rotation of the construction about the vertical axis, in radians.
        public virtual double Angle
        {
            get
            {
                Matrix4D m = GlobalMatrix;
                // With m[0,0]=0 and m[0,1]=1 this gives π/2; Atan2 keeps the result within −π to
                // π.
                return Math.Atan2(m[0, 1], m[0, 0]);
            }
        }

        public T AddFace<T>(T face) where T : ConstructionFace
        {
            faces.Add(face);
            return face;
        }

        public virtual BoundingBox GetBoundingBoxTransformed(Matrix4D matrix)
        {
            BoundingBox box = new BoundingBox();
            foreach (ConstructionFace face in AllFaces)
            {
                PlaneSurface plane = face.Surface as PlaneSurface;
                CurvedSurface curved = face.Surface as CurvedSurface;
                Rectangle2D bounds = face.Shape.GetBounds();
                // A face with an empty full area adds nothing to the box.
                if (face.Shape.IsEmpty())
                {
                    continue;
                }
                // On a plane the four rectangle corners suffice, because the plane mapping is
                // affine and the corners' images bound the whole rectangle.
                Point2D[] corners =
                {
                    new Point2D(bounds.MinX, bounds.MinY), new Point2D(bounds.MaxX, bounds.MinY),
                    new Point2D(bounds.MaxX, bounds.MaxY), new Point2D(bounds.MinX, bounds.MaxY)
                };
                if (plane != null)
                {
                    foreach (Point2D corner in corners)
                    {
                        box.Add(matrix.Transform(plane.LocalPlane.TransformTo3D(corner)));
                    }
                }
                else if (curved != null)
                {
                    // On a curved surface, each part adds its start and end verticals at the
                    // rectangle's lowest and highest Y. shiftX is the running length, so parts of
                    // 1000 and 500 use X 0 and 1000, then 1000 and 1500. The rectangle's X bounds
                    // are not used here.
                    double shiftX = 0;
                    foreach (CurvedSurfacePart part in curved.Parts)
                    {
                        Plane partPlane = part.CalculatePlane(curved, shiftX);
                        box.Add(matrix.Transform(partPlane.TransformTo3D(new Point2D(shiftX, bounds.MinY))));
                        box.Add(matrix.Transform(partPlane.TransformTo3D(new Point2D(shiftX, bounds.MaxY))));
                        shiftX += part.RealLength;
                        box.Add(matrix.Transform(partPlane.TransformTo3D(new Point2D(shiftX, bounds.MinY))));
                        box.Add(matrix.Transform(partPlane.TransformTo3D(new Point2D(shiftX, bounds.MaxY))));
                    }
                }
            }
            return box;
        }

        public override BoundingBox GetBoundingBox()
        {
            return GetBoundingBoxTransformed(GlobalMatrix);
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            return AllFaces;
        }
    }
}
