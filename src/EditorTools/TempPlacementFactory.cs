using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace EditorTools
{
    /// <summary>Connectors for elements put freely into the room (not on a wall or another element).</summary>
    public static class TempPlacementFactory
    {
        /// <summary>A connector whose frame (level coordinates) stands at <paramref name="point"/> on the floor plane, turned by <paramref name="rotationZ"/> degrees.</summary>
        public static AbstractConnector CreateTempPlacement(Point2D point, double rotationZ)
        {
            return new FreeObjectConnector(Matrix4D.BuildRotationZ(rotationZ * System.Math.PI / 180) * Matrix4D.BuildTranslation(point.X, point.Y, 0));
        }
    }
}
