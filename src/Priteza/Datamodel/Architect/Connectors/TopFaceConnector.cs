/*
 * Connector on top of a RoomElement. The origin sits at the element's height, and Length reports
 * the parent's width, or NaN when there is no parent.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Connectors
{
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
