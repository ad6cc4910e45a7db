/*
 * Tool that cuts a 600 × 600 hole into a clicked wall, centred on the click where possible. The
 * hit point is taken into the wall's local frame, and the hole's lower-left corner is clamped so
 * the hole stays on the wall. The hole is added and committed at once.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace PlaceTools
{
    internal sealed class CutOutTool : ToolBase
    {
        public const double DefaultSize = 600;

        public CutOutTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Cut Out Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.Cross; }
        }

        protected override void OnMouseUp()
        {
            if (InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            var wall = PickedConstruction() as Wall;
            Point3D hit = PickPoint();
            // Needs both a wall and a valid hit point.
            if (wall == null || hit.IsNaN())
                return;
            // In wall coordinates X runs along the wall and Z is height, so both can be compared
            // with the wall's length and height.
            Point3D local = wall.GlobalMatrix.Inverse.Transform(hit);
            // The corner is half a hole left of the click. For example, X = 1000 on a 3000 wall
            // gives 700, X = 100 gives 0, and X = 2900 is held at 2400. On a wall shorter than 600
            // the limit is negative, so the result is 0.
            double distance = Clamp(local.X - DefaultSize / 2, wall.Length - DefaultSize);
            double height = Clamp(local.Z - DefaultSize / 2, wall.Height - DefaultSize);
            ConnectorPlacer.AddAperture(new Hole(DefaultSize, DefaultSize), wall, distance, height);
            Commit();
        }

        private static double Clamp(double value, double max)
        {
            // The upper bound is applied first, so 0 wins when max is negative.
            return System.Math.Max(0, System.Math.Min(value, max));
        }
    }
}
