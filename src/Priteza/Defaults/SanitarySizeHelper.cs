/*
 * Builds the floor area a wheelchair needs beside a room object, as a 1500 mm square taken into
 * plan coordinates through the object's global matrix.
 */
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Defaults
{
    public static class SanitarySizeHelper
    {
        // The side of the free square a wheelchair needs to turn (mm).
        public const double WheelchairTurningSize = 1500;

        public static Area GetWheelchairAccessArea(RoomObject roomObject)
        {
            // Centres the square on the object's width and starts it at its thickness; a 600 wide
            // object gives x0 -450, so the square spans -450 to 1050 across.
            double x0 = (roomObject.Width - WheelchairTurningSize) / 2, y0 = roomObject.Thickness;
            Matrix4D matrix = roomObject.GlobalMatrix;
            GeneralPath path = new GeneralPath();
            path.MoveTo(matrix.Transform(new Point3D(x0, y0, 0)).ToPointXY());
            path.LineTo(matrix.Transform(new Point3D(x0 + WheelchairTurningSize, y0, 0)).ToPointXY());
            path.LineTo(matrix.Transform(new Point3D(x0 + WheelchairTurningSize, y0 + WheelchairTurningSize, 0)).ToPointXY());
            path.LineTo(matrix.Transform(new Point3D(x0, y0 + WheelchairTurningSize, 0)).ToPointXY());
            path.ClosePath();
            return new Area(path);
        }
    }
}
