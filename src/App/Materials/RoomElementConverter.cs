using Priteza.Datamodel.Architect;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace App.Materials
{
    internal static class RoomElementConverter
    {
        /// <summary>
        /// Builds the 3D object for one room element through the shared builder instance.
        /// </summary>
        public static Object3D GetGeometry(RoomElement element)
        {
            return Object3DBuilder.Instance.Build(element);
        }
    }
}
