/*
 * Builds a faded preview of a group object. Its geometry is built, its transform is compiled and
 * then set to the element's global matrix, and its materials are toned down. The connector and
 * rotation angles are taken over from the source object.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.Util;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace EditorTools
{
    internal class GroupPreviewTool : RoomElementObject
    {
        public GroupPreviewTool(GroupObject groupObject, bool compileInPlace) : base(groupObject, compileInPlace)
        {
            geometry = Object3DBuilder.Instance.Build(roomElement);
            // In place, the transform is compiled as it is. Otherwise it is compiled relative to
            // the inverse of the global connector matrix, or to identity when there is no global
            // connector.
            if (compileInPlace) geometry.CompileTransform();
            else geometry.CompileTransform(roomElement.GlobalConnector == null ? IdentityTransform.Instance : roomElement.GlobalConnector.InversedMatrix);
            geometry.Transform = roomElement.GlobalMatrix;
            foreach (var materialObject in Priteza.Framework.Util.Util.GetMaterialObjects(geometry))
            {
                // Values are scaled, so a transparency of 0.8 becomes 0.4, and shadow casting is
                // turned off for every material object.
                materialObject.Material.Transparency *= 0.5f;
                materialObject.Material.Reflectivity *= 0.5f;
                materialObject.Material.CastShadows = false;
            }

            if (roomElement.Connector != null)
            {
                Connector = roomElement.Connector.Copy();
            }

            var roomObject = OriginalObject as RoomObject;
            if (roomObject != null)
            {
                // The angles are added to the current values rather than assigned.
                RotateAngleX += roomObject.GetRotateAngle(Vector3D.OrtX);
                RotateAngleY += roomObject.GetRotateAngle(Vector3D.OrtY);
                RotateAngleZ += roomObject.GetRotateAngle(Vector3D.OrtZ);
            }
        }
    }
}
