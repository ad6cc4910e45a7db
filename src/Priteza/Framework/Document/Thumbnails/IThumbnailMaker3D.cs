/*
 * Declares a 3D thumbnail maker interface that has no members.
 */
using System.Drawing;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document.Thumbnails
{
    public interface IThumbnailMaker3D
    {
    }
}
