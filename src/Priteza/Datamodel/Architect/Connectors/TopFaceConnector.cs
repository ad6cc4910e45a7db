using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
    /// <summary>Places an element on the top of another element (its support): the frame lies on the support's top.</summary>
    [Serializable]
    public class TopFaceConnector : AbstractConnector
    {
        public TopFaceConnector(RoomElement support)
        {
            Parent = support;
            if (support != null)
            {
                Origin = new Point3D(0, 0, support.Height);
            }
        }

        public override double Length
        {
            get { return Parent != null ? Parent.Width : double.NaN; }
        }
    }
}
