/*
 * Places an image in a room as a flat panel. The panel is a box of the given width and height with
 * a fixed thickness of 10. Its slate-grey material takes its diffuse map from the image file. It
 * attaches through a default connector at the origin and stores the Z axis as its rotation axis.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class Billboard : RoomObject
    {
        private const double PanelThickness = 10;

        public Billboard(string imageFileName, double width, double height) : base(width, PanelThickness, height)
        {
            ImageFileName = imageFileName;
            RotationAxis = Vector3D.OrtZ;
            Connector = new DefaultConnector(Point3D.Zero);
            Material picture = new Material(Color.SlateGray) { DiffuseMap = new UserImageTextureSource(imageFileName) };
            Object3D = new MaterialObejct3D(picture, GeometryBuilder.BuildBox(new BoundingBox(width, PanelThickness, height), true, false));
        }

        public string ImageFileName { get; set; }

        public Vector3D RotationAxis { get; set; }
    }
}
