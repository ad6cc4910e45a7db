/*
 * Drag tool that moves a clicked wall sideways, parallel to itself. Only the mouse motion along
 * the wall's normal counts. Walls whose end touches either end of the moved wall have that end
 * slid along their own line to meet the wall's new line, so corners stay closed. Mouse up commits
 * if any move took place.
 */
using System;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace PlaceTools
{
    internal sealed class RoomSizeTool : ToolBase
    {
        private const double Tolerance = 1;

        private Wall wall;
        private double height;
        private Point2D lastPoint;
        private bool moved;

        public RoomSizeTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Room Size Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.SizeAll; }
        }

        protected override void OnMouseDown()
        {
            wall = PickedConstruction() as Wall;
            Point3D hit = PickPoint();
            // Clears wall when the pick fails, so later moves and the release do nothing.
            if (wall == null || hit.IsNaN() || wall.Level == null)
            {
                wall = null;
                return;
            }
            lastPoint = hit.ToPointXY();
            // Later picks use a horizontal plane at this height, so the drag follows the height
            // where the wall was grabbed.
            height = hit.Z;
            moved = false;
        }

        protected override void OnMouseMove()
        {
            Point3D hit = PickOnHorizontalPlane(height);
            if (wall == null || hit.IsNaN())
                return;
            Vector2D normal = wall.Direction.Normal();
            // The dot product with the normal keeps only sideways motion. For example, with normal
            // (0,1), a move from (0,0) to (30,200) gives 200, and sliding along the wall gives 0.
            double offset = (hit.ToPointXY() - lastPoint) * normal;
            if (Math.Abs(offset) < Tolerance)
                return;
            // lastPoint moves only once a step passes the tolerance, so small moves add up until
            // they are applied.
            lastPoint = hit.ToPointXY();
            // Neighbours are matched against the wall's old ends, before it moves.
            Point2D oldStart = wall.StartPoint, oldEnd = wall.EndPoint;
            Point2D newStart = oldStart + normal * offset, newEnd = oldEnd + normal * offset;
            foreach (Wall other in wall.Level.Walls)
            {
                if (other == wall)
                    continue;
                foreach (bool start in new[] { true, false })
                {
                    Point2D point = start ? other.StartPoint : other.EndPoint;
                    // Only ends within tolerance of the moved wall's old start or end are
                    // adjusted.
                    if (point.Distance(oldStart) > Tolerance && point.Distance(oldEnd) > Tolerance)
                        continue;
                    Point2D fixedEnd = start ? other.EndPoint : other.StartPoint;
                    // The neighbour keeps its far end and direction; the joined end becomes where
                    // its line meets the moved wall's new line, so it stretches or shortens.
                    Point2D target = Intersect(fixedEnd, point - fixedEnd, newStart, newEnd - newStart);
                    if (start)
                        other.StartPoint = target;
                    else
                        other.EndPoint = target;
                }
            }
            // The wall is moved only after its neighbours, because they were matched against its
            // old ends.
            wall.StartPoint = newStart;
            wall.EndPoint = newEnd;
            moved = true;
            UpdateRooms(wall.Level);
        }

        protected override void OnMouseUp()
        {
            if (wall != null && moved)
                Commit();
            wall = null;
        }

        private static Point2D Intersect(Point2D p, Vector2D u, Point2D q, Vector2D v)
        {
            // Solves p + u·t = q + v·s for t by cross products. For example, p = (0,0), u =
            // (0,1000), q = (−500,1200), v = (1000,0) gives a denominator of −1e6, t = 1.2 and the
            // point (0,1200).
            double denominator = u.X * v.Y - u.Y * v.X;
            if (Math.Abs(denominator) < 1e-9)
                return p + u;
            double t = ((q.X - p.X) * v.Y - (q.Y - p.Y) * v.X) / denominator;
            return p + u * t;
        }
    }
}
