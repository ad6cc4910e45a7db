/*
 * Snaps a mural to the tile grid of the room wall face nearest to the centre of its bounding box.
 * Nothing happens without a room or with a missing or empty box.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Geom2D;

namespace EditCommands
{
    public class MuralWallFitCommand : Command
    {
        private readonly StandardMural m_mural;

        public MuralWallFitCommand(StandardMural mural) : base("Fit to wall tile grid")
        {
            m_mural = mural;
        }

        protected override Command Execute()
        {
            Room room = m_mural.Room ?? Get.CurRoom;
            var box = m_mural.GetBoundingBox();
            if (room == null || box == null || box.IsEmpty)
                return null;
            Point2D center = new Point2D((box.MinX + box.MaxX) / 2, (box.MinY + box.MaxY) / 2);
            // For each face, the box centre at the box's bottom height is projected onto the
            // face's plane and back to 3D. The distance is measured in XY only, and the face with
            // the smallest distance wins.
            WallFace nearest = room.WallFaces.OrderBy(f => f.Surface.TransformTo3D(f.Surface.Project(new Priteza.Geom3D.Point3D(center, box.MinZ))).ToPointXY().Distance(center)).FirstOrDefault();
            TileGridFit.Fit(m_mural, nearest?.Surface, false);
            return null;
        }
    }
}
