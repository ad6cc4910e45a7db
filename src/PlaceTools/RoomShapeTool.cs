/*
 * Drag tool that moves a room corner. On mouse down it snaps to the nearest wall endpoint within
 * 500 of the floor hit. Each move then carries every wall endpoint at that corner to the new floor
 * point, so connected walls stay joined, and rebuilds the rooms. Mouse up commits only if the
 * corner actually moved.
 */
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace PlaceTools
{
    internal sealed class RoomShapeTool : ToolBase
    {
        /// <summary>
        /// Corners are caught within 500 of the click, and endpoints within 1 of the corner count
        /// as the same point.
        /// </summary>
        private const double CatchDistance = 500, Tolerance = 1;

        private Point2D corner = Point2D.NaN;
        private bool moved;

        public RoomShapeTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Room Shape Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.Cross; }
        }

        public override bool CanActivate()
        {
            return Get.CurLevel != null && Get.CurLevel.Walls.Count > 0;
        }

        protected override void OnMouseDown()
        {
            corner = Point2D.NaN;
            moved = false;
            Point3D hit = PickOnHorizontalPlane(Floor);
            if (hit.IsNaN())
                return;
            Point2D point = hit.ToPointXY();
            // Collects both endpoints of every wall and takes the closest to the click. First
            // needs at least one wall, which CanActivate requires.
            Point2D nearest = Get.CurLevel.Walls.SelectMany(w => new[] { w.StartPoint, w.EndPoint }).OrderBy(p => p.Distance(point)).First();
            // For example, a click 300 from a corner catches it, but a click 600 away catches
            // nothing and the drag does nothing.
            if (nearest.Distance(point) <= CatchDistance)
                corner = nearest;
        }

        protected override void OnMouseMove()
        {
            Point3D hit = PickOnHorizontalPlane(Floor);
            if (corner.IsNaN() || hit.IsNaN())
                return;
            Point2D target = hit.ToPointXY();
            // Moves under 1 are ignored.
            if (target.Distance(corner) < Tolerance)
                return;
            // Every endpoint at the corner moves, not just the first, so all walls meeting there
            // stay joined.
            foreach (Wall wall in Get.CurLevel.Walls)
            {
                if (wall.StartPoint.Distance(corner) <= Tolerance)
                    wall.StartPoint = target;
                if (wall.EndPoint.Distance(corner) <= Tolerance)
                    wall.EndPoint = target;
            }
            // The corner follows the mouse, so the next move matches the endpoints at their new
            // position.
            corner = target;
            moved = true;
            UpdateRooms(Get.CurLevel);
        }

        private static double Floor
        {
            // Picks on the current room's floor height, or at 0 when there is no current room.
            get { return Get.CurRoom?.Floor.MountingHeight ?? 0; }
        }

        protected override void OnMouseUp()
        {
            if (!corner.IsNaN() && moved)
                Commit();
            corner = Point2D.NaN;
        }
    }
}
