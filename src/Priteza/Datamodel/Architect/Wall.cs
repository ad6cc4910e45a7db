/*
 * Models a straight wall between two plan points with a thickness and height, and keeps its two
 * WallFace surfaces in step with that geometry. Changing the end points, height or thickness runs
 * ResetFaces, which offsets the faces half the thickness to each side of the axis. ResetFaces then
 * calls UpdateFaces, which lays out each face's plane and cuts out the same-level apertures owned
 * by this wall. Finally every room of the level that lists the wall updates its geometry. The wall
 * also supplies its bounding box and ground footprint.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class Wall : Construction, IAperturable
    {
        private Point2D startPoint;
        private Point2D endPoint;

        public Wall(Point2D startPoint, Point2D endPoint, double thickness, double height)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            // Thickness and height go through the base setters, so the overrides that call
            // ResetFaces don't run before both faces exist; ResetFaces runs once at the end
            // instead.
            base.Thickness = thickness;
            base.Height = height;
            LeftFace = AddFace(new WallFace(this, true));
            RightFace = AddFace(new WallFace(this, false));
            // RoofBevel is assigned after both faces, so the Height and Thickness overrides treat
            // a non-null RoofBevel as proof that the faces exist.
            RoofBevel = new RoofBevel(this);
            ResetFaces();
        }

        public Point2D StartPoint
        {
            get { return startPoint; }
            set
            {
                startPoint = value;
                ResetFaces();
            }
        }

        public Point2D EndPoint
        {
            get { return endPoint; }
            set
            {
                endPoint = value;
                ResetFaces();
            }
        }

        public Vector2D Direction
        {
            get { return (endPoint - startPoint).Normalize(); }
        }

        public double Length
        {
            get { return startPoint.Distance(endPoint); }
        }

        public override double Width
        {
            get { return Length; }
            // Keeps the start point and direction and moves the end point: start (0,0), end
            // (3000,0) and Width = 2000 give end (2000,0), and ResetFaces runs through EndPoint.
            set { EndPoint = startPoint + Direction * value; }
        }

        public override double Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                if (RoofBevel != null)
                {
                    ResetFaces();
                }
            }
        }

        public override double Thickness
        {
            get { return base.Thickness; }
            set
            {
                base.Thickness = value;
                if (RoofBevel != null)
                {
                    ResetFaces();
                }
            }
        }

        // The direction of the axis in degrees counter-clockwise from the X axis.
        public double GlobalAngle
        {
            // Atan2 gives -180 to 180; a wall from (0,0) to (0,1000) gives 90.
            get { return Math.Atan2(endPoint.Y - startPoint.Y, endPoint.X - startPoint.X) * 180 / Math.PI; }
        }

        public WallFace LeftFace { get; private set; }

        public WallFace RightFace { get; private set; }

        public Knot StartKnot { get; set; }

        public Knot EndKnot { get; set; }

        public RoofBevel RoofBevel { get; private set; }

        public RoofCornerMural CornerMural { get; set; }

        public Level Level
        {
            get { return Parent as Level; }
        }

        public override Matrix4D GlobalMatrix
        {
            // Rotates by GlobalAngle, converted back to radians, and translates to StartPoint at
            // MountingHeight, which places the local frame of GetBoundingBoxTransformed on the
            // plan.
            get { return Matrix4D.BuildRotationZ(GlobalAngle * Math.PI / 180) * Matrix4D.BuildTranslation(startPoint.X, startPoint.Y, MountingHeight); }
        }

        public RoofCornerMural GetCornerMural()
        {
            return CornerMural;
        }

        public WallFace GetFace(bool left)
        {
            return left ? LeftFace : RightFace;
        }

        public void ResetFaces()
        {
            Vector2D d = Direction;
            // The axis direction turned 90 degrees counter-clockwise and scaled to half the
            // thickness. The right face runs start to end on the -left side, and the left face
            // runs end to start on the +left side. For (0,0) to (3000,0) with thickness 120, the
            // right face goes (0,-60) to (3000,-60) and the left face goes (3000,60) to (0,60).
            Vector2D left = new Vector2D(-d.Y, d.X) * (Thickness / 2);
            RightFace.GlobalStartPoint = startPoint - left;
            RightFace.GlobalEndPoint = endPoint - left;
            LeftFace.GlobalStartPoint = endPoint + left;
            LeftFace.GlobalEndPoint = startPoint + left;
            UpdateFaces();
            if (Level != null)
            {
                foreach (Room room in Level.Rooms)
                {
                    if (room.Walls.Contains(this))
                    {
                        room.UpdateGeometry();
                    }
                }
            }
        }

        public void UpdateFaces()
        {
            Vector2D d = Direction;
            // Collects bounding boxes of level apertures whose Owner is this exact wall instance,
            // each computed with a new Matrix4D. Their X extent is then read as distance along the
            // axis from StartPoint, and their Z extent as height.
            List<BoundingBox> openings = new List<BoundingBox>();
            if (Level != null)
            {
                foreach (Aperture aperture in Level.Apertures)
                {
                    if (ReferenceEquals(aperture.Owner, this))
                    {
                        openings.Add(aperture.CalculateBoundingBox(new Matrix4D()));
                    }
                }
            }
            foreach (WallFace face in new[] { LeftFace, RightFace })
            {
                // Where the face starts along the axis: 0 for the right face and Length for the
                // left one, because the perpendicular offset drops out of the dot product.
                double x0 = (face.GlobalStartPoint - startPoint) * d;
                double sign = face.IsLeft ? -1 : 1;
                PlaneSurface surface = (PlaneSurface)face.Surface;
                // The left face runs backwards, so its local X axis is flipped and its origin sits
                // at the far end on the +Y side; the right face starts at the origin on the -Y
                // side.
                surface.LocalPlane = new Plane(new Point3D(x0, -sign * Thickness / 2, 0), Vector3D.OrtX * sign, Vector3D.OrtZ);
                Area full = new Area(0, 0, face.Length, Height);
                Area visible = full.Clone();
                foreach (BoundingBox box in openings)
                {
                    // Maps the opening's X into face coordinates. On the left face of a 3000 mm
                    // wall, an opening from 200 to 1000 gives a = 2800 and b = 2000, so the hole
                    // starts at 2000 and is 800 wide.
                    double a = sign * (box.MinX - x0), b = sign * (box.MaxX - x0);
                    visible.Subtract(new Area(Math.Min(a, b), box.MinZ, Math.Abs(b - a), box.MaxZ - box.MinZ));
                }
                // The face receives both the full rectangle and the rectangle minus the openings.
                surface.MainRegion.SetAreas(full, visible);
            }
        }

        public override BoundingBox GetBoundingBoxTransformed(Matrix4D matrix)
        {
            // Local box with X along the axis from 0 to Length, Y from -Thickness/2 to Thickness/2
            // and Z from 0 to Height, then transformed by the given matrix.
            return new BoundingBox(0, -Thickness / 2, 0, Length, Thickness / 2, Height).Transform(matrix);
        }

        public override Area GetShapeOnGround()
        {
            // The footprint is the rectangle through the same four offset corners that ResetFaces
            // gives the faces.
            Vector2D left = new Vector2D(-Direction.Y, Direction.X) * (Thickness / 2);
            GeneralPath path = new GeneralPath();
            path.MoveTo(startPoint - left);
            path.LineTo(endPoint - left);
            path.LineTo(endPoint + left);
            path.LineTo(startPoint + left);
            path.ClosePath();
            return new Area(path);
        }
    }
}
