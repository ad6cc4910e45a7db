/*
 * Mapping preview control that sets ShowMapping from its constructor argument.
 */
namespace Priteza.Framework.UI
{
    public class Object3DViewerHost : MappingPreviewControl
    {
        public Object3DViewerHost(bool showMapping)
        {
            ShowMapping = showMapping;
        }
    }
}
