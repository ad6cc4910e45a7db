using System;
using Priteza.Datamodel.Architect;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect
{
    /// <summary>A flat picture (a plant, a person) standing in the room that turns about RotationAxis to face the camera.</summary>
    [Serializable]
    public class Billboard : RoomElement
    {
        public Billboard(string imageFileName, double width, double height)
        {
            ImageFileName = imageFileName;
            Width = width;
            Height = height;
            RotationAxis = Vector3D.OrtZ;
        }

        public string ImageFileName { get; set; }

        public Vector3D RotationAxis { get; set; }
    }
}
