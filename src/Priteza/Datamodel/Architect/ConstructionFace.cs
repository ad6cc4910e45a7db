using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// One side of a construction with its surface. Vertical faces run on the ground from GlobalStartPoint to
    /// GlobalEndPoint with the visible side on the right.
    /// </summary>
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
                surface = value;
                if (surface != null)
                {
                    surface.Face = this;
                }
            }
        }

        /// <summary>The room the face looks into (null for faces outside every room).</summary>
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

        /// <summary>The whole outline of the face in its surface's coordinates.</summary>
        public Area Shape
        {
            get { return surface.MainRegion.FullArea; }
        }

        public override bool Visible
        {
            get { return base.Visible && (Construction == null || Construction.Visible && !Construction.Hidden); }
            set { base.Visible = value; }
        }

        /// <summary>The face's outline in its surface's coordinates: the whole face, or only what openings leave of it.</summary>
        public Area CalculateFaceArea(bool withoutOpenings)
        {
            return (withoutOpenings ? surface.MainRegion.Area : surface.MainRegion.FullArea).Clone();
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            yield return surface.MainRegion;
        }
    }
}
