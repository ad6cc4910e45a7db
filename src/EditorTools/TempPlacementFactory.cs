using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace EditorTools
{
    public static class TempPlacementFactory
    {
        // A connector whose frame (level coordinates) stands at point on the floor plane, turned by rotationZ degrees.
        public static AbstractConnector CreateTempPlacement(Point2D point, double rotationZ)
        {
            return new FreeObjectConnector(Matrix4D.BuildRotationZ(rotationZ * System.Math.PI / 180) * Matrix4D.BuildTranslation(point.X, point.Y, 0));
        }
    }
}
