/*
 * Keeps region highlighting on screen. On leave, and on activation through OnLeave, the
 * starting-point gui is cleared, refilled by HighlightSections and shown again.
 * UpdateSectionHighlighting adds a region's highlight primitives plus a starting-point circle set
 * up from the camera position.
 */
using App.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Geom3D.Gui;

namespace Selection
{
    internal partial class RegionWatcher
    {
        protected override bool SelectsRegions
        {
            get { return true; }
        }

        protected override void OnLeave()
        {
            base.OnLeave();
            startingPointGui.RemoveAllPrimitives();
            HighlightSections();
            ShowGui(startingPointGui);
            Redraw();
        }

        public override void OnActivated2()
        {
            base.OnActivated2();
            // Activation draws the same highlight as leaving does.
            OnLeave();
        }

        private void UpdateSectionHighlighting(TiledRegion region)
        {
            foreach (GuiPrimitive primitive in RoomHighlighter.BuildRegionHighlight(region))
                startingPointGui.AddPrimitive(primitive);
            var circle = new ColoredCircle3DPrimitive();
            // With no camera, the point of origin is used as the viewer location.
            RoomHighlighter.ConfigureStartingPointCircle(region, circle, Priteza.Framework.Get.Camera?.Location ?? Priteza.Geom3D.Point3D.Zero);
            startingPointGui.AddPrimitive(circle);
        }
    }
}
