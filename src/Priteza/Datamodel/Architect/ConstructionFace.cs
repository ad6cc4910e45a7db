/*
 * One face of a Construction. It links a Surface back to itself, holds 2D global start and end
 * points that give the face's direction and length, and reads its outline from the surface's main
 * region.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class ConstructionFace : AbstractChild
    {
        private Surface surface;

        public ConstructionFace(Construction construction, Surface surface)
        {
            Construction = construction;
            Parent = construction;
            Surface = surface;
        }

        public Construction Construction { get; private set; }

        public Surface Surface
        {
            get { return surface; }
            set
            {
                // Assigning a surface also points that surface's Face at this object, keeping the
                // link two-way.
                surface = value;
                if (surface != null)
                {
                    surface.Face = this;
                }
            }
        }

        public Room Room { get; set; }

        public Point2D GlobalStartPoint { get; set; }

        public Point2D GlobalEndPoint { get; set; }

        public Vector2D GlobalDirection
        {
            get { return (GlobalEndPoint - GlobalStartPoint).Normalize(); }
        }

        public double Length
        {
            get { return GlobalStartPoint.Distance(GlobalEndPoint); }
        }

        public Area Shape
        {
            get { return surface.MainRegion.FullArea; }
        }

        public override bool Visible
        {
            // The face shows only when its own flag is set and its construction is both visible
            // and not hidden. A face with no construction depends on its own flag alone.
            get { return base.Visible && (Construction == null || Construction.Visible && !Construction.Hidden); }
            set { base.Visible = value; }
        }

        public Area CalculateFaceArea(bool withoutOpenings)
        {
            // true selects the region's Area and false its FullArea; either one is passed through
            // Clone before it is returned.
            return (withoutOpenings ? surface.MainRegion.Area : surface.MainRegion.FullArea).Clone();
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            yield return surface.MainRegion;
        }
    }
}
