/*
 * Contract returning a floor thumbnail image plus an Area and an AffineTransform, with walls drawn
 * optionally.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Document.Thumbnails
{
    public interface IParallelProjectionThumbnailMaker3D
    {
        Tuple<Image, Area, AffineTransform> GetFloorThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls);
    }
}
