using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Document.Thumbnails
{
    /// <summary>
    /// Renders parallel-projection pictures of the current level (floor, ceiling ...): the picture, the area it
    /// covers and the transform from plan to picture.
    /// </summary>
    public interface IParallelProjectionThumbnailMaker3D
    {
        Tuple<Image, Area, AffineTransform> GetFloorThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls);

        Tuple<Image, Area, AffineTransform> GetCeilingThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls);

        View3DProperties GetCurrentView3DProperties();

        IView3DPropertiesControl GetProperties3DControl();
    }
}
