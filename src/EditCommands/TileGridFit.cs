/*
 * Snaps a room element to a surface's tile grid. It picks the first tiled region in the surface's
 * hierarchy that has a main tile, projects the element's bounding box onto the surface, rounds the
 * low corner to the nearest grid line, and moves the element by the resulting 3D difference.
 * Apertures move along their own X axis and in height, and can also get their size snapped; other
 * elements move through their connector frame. It returns false and changes nothing when no such
 * region or non-empty box exists.
 */
using System;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace EditCommands
{
    internal static class TileGridFit
    {
        public static bool Fit(RoomElement element, Surface surface, bool fitSize)
        {
            TiledRegion tiled = surface?.MainRegion.RegionsInHiererhy.OfType<TiledRegion>().FirstOrDefault(r => r.TilingSchema?.MainTile != null);
            BoundingBox box = element?.GetBoundingBox();
            if (tiled == null || box == null || box.IsEmpty)
                return false;
            // The grid pitch is one tile plus one joint. For example, 300 mm tiles with 2 mm
            // joints give a pitch of 302.
            double pitchX = tiled.TilingSchema.MainTile.Width + tiled.TilingSchema.JointWidth;
            double pitchY = tiled.TilingSchema.MainTile.Height + tiled.TilingSchema.JointWidth;
            Point2D origin = tiled.StartingPoint;
            Point2D a = surface.Project(box.Min), b = surface.Project(box.Max);
            // Box min and max can project to any pair of corners, so the 2D extent is rebuilt from
            // per-axis minima and maxima.
            Point2D low = new Point2D(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)), high = new Point2D(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
            Point2D snapped = new Point2D(Snap(low.X, origin.X, pitchX), Snap(low.Y, origin.Y, pitchY));
            // Both points are lifted back to 3D so the shift is a world-space vector.
            Vector3D delta = surface.TransformTo3D(snapped) - surface.TransformTo3D(low);
            Aperture aperture = element as Aperture;
            if (aperture != null)
            {
                Vector3D axis = aperture.GlobalMatrix.Transform(new Vector3D(1, 0, 0));
                // The delta's component along the aperture's X axis moves it along its owner, and
                // the vertical part changes the mounting height.
                aperture.Distance += delta * axis;
                aperture.MountingHeight += delta.Z;
                if (fitSize)
                {
                    // The size spans whole pitches from the snapped low edge to the snapped high
                    // edge, less one joint, and never drops below one pitch. For example, origin
                    // 0, pitch 302, low 100 and high 700 snap to 0 and 604, giving a width of 602.
                    aperture.Width = Math.Max(pitchX, Snap(high.X, origin.X, pitchX) - snapped.X - tiled.TilingSchema.JointWidth);
                    aperture.Height = Math.Max(pitchY, Snap(high.Y, origin.Y, pitchY) - snapped.Y - tiled.TilingSchema.JointWidth);
                }
                aperture.ConstructGeometry();
            }
            else
            {
                var connector = element.Connector;
                // With no connector, a newly constructed matrix serves as the frame. A connector
                // whose parent is the element itself uses only its base matrix.
                Matrix4D frame = connector == null ? new Matrix4D()
                    : connector.Parent != null && connector.Parent != element ? connector.BaseMatrix * connector.Parent.GlobalMatrix : connector.BaseMatrix;
                // The delta is in world space, so it is brought into the connector frame before
                // being added to Location.
                element.Location = element.Location + frame.Inverse.Transform(delta);
            }
            ChangeManager.Invalidate(element, ChangeAspect.Location);
            // Apertures invalidate their owner's construction, while other elements invalidate
            // their room's.
            ChangeManager.Invalidate((object)aperture?.Owner ?? element.Room, ChangeAspect.Construction);
            return true;
        }

        private static double Snap(double value, double origin, double pitch)
        {
            // Rounds to the nearest multiple of pitch counted from origin. With value 455, origin
            // 0 and pitch 302, the ratio 1.507 rounds to 2, giving 604. Exact halves round to even
            // under Math.Round's default.
            return origin + Math.Round((value - origin) / pitch) * pitch;
        }
    }
}
