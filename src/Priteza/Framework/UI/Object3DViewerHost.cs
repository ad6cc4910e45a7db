namespace Priteza.Framework.UI
{
    /// <summary>The 3D object preview of the import and texture mapping dialogs.</summary>
    public class Object3DViewerHost : MappingPreviewControl
    {
        /// <param name="showMapping">Whether untextured surfaces show their texture mapping as a checker pattern.</param>
        public Object3DViewerHost(bool showMapping)
        {
            ShowMapping = showMapping;
        }
    }
}
