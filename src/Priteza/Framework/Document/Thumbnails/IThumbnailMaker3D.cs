using System.Drawing;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document.Thumbnails
{
    /// <summary>Renders a picture of the document seen from a viewpoint.</summary>
    public interface IThumbnailMaker3D
    {
        bool IsCreatingThumbnail { get; }

        Image GetThumbnail3DView(Size previewSize, Viewpoint viewpoint, bool resetRenderingStyle = false);
    }
}
