/*
 * Limits corner-aperture placement to walls that have another wall joined at their end. The
 * initial connector sits at the end of a side face of such a wall. Under the mouse the connector
 * is snapped to whichever face end lies at that joined wall end, and the aperture's corner and
 * inner-frame settings are updated to match.
 */
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Geom3D;

namespace PlaceTools
{
    internal sealed partial class PlaceCornerApertureTool
    {
        protected override AbstractConnector CreateConnector()
        {
            // Prefers the current wall, otherwise the first wall of the level with a wall at its
            // end; with neither, a DefaultConnector is used.
            Wall wall = GetNextWallAtEnd(Get.CurWall) != null ? Get.CurWall : Get.CurLevel?.Walls.FirstOrDefault(w => GetNextWallAtEnd(w) != null);
            if (wall == null)
                return new DefaultConnector();
            // Uses the left face when it borders a room, otherwise the right face.
            WallFace face = wall.LeftFace?.Room != null ? wall.LeftFace : wall.RightFace;
            var connector = new SideFaceConnector(face);
            // Centres the aperture half its width before the face end, e.g. face length 4000 and
            // width 1200 give x 2800 + 600 = 3400.
            connector.Location = new Point3D(face.Length - CurrentAperture.Width / 2, 0, CurrentAperture.MountingHeight);
            return connector;
        }

        protected override AbstractConnector GetConnectorUnderMouse()
        {
            var connector = base.GetConnectorUnderMouse() as SideFaceConnector;
            var wall = connector?.Face?.Construction as Wall;
            if (GetNextWallAtEnd(wall) == null)
                return null;
            Matrix4D toFace = GetFrame(connector).Inverse;
            // Projects the wall's start and end points into the face frame; if the end lies
            // further along the face, the preview snaps flush to the face end (length minus
            // width), otherwise to 0.
            double start = toFace.Transform(new Point3D(wall.StartPoint.X, wall.StartPoint.Y, 0)).X, end = toFace.Transform(new Point3D(wall.EndPoint.X, wall.EndPoint.Y, 0)).X;
            connector.Location = new Point3D(end > start ? connector.Face.Length - LightObject.Width : 0, connector.Location.Y, connector.Location.Z);
            ApplyCornerWall(wall);
            return connector;
        }

        private void ApplyCornerWall(Wall wall)
        {
            // A corner enables the right corner and disables the window's inner frame; without one
            // the reverse applies.
            bool corner = GetNextWallAtEnd(wall) != null;
            CurrentAperture.EnabledRightCorner = corner;
            SetInnerFrameEnabled(CurrentAperture as Priteza.Datamodel.Architect.Apertures.WindowAperture, !corner);
        }
    }
}
