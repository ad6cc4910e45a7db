/*
 * Draws a highlight around a bounding box for an associated object: Rebuild replaces this item's
 * visual element contents with the primitives that BuildBillboardOrBoxHighlight produces from the
 * box, the fill colour and the two corner line colours.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;

using static App.Materials.RoomHighlighter;

namespace DistanceDimensions
{
    internal partial class FillingBoxDimension : ItemBase
    {

        public AbstractChild AssociatedObject { get; set; }
        public BoundingBox BoundingBox { get; set; }
        public System.Drawing.Color FillingBoxColor { get; set; }
        public System.Drawing.Color VisibleCornerLinesColor { get; set; }
        public System.Drawing.Color InvisibleCornerLinesColor { get; set; }
        private readonly CustomGuiElement guiElement = new CustomGuiElement("FillingBoxDimension::m_guiElement");
        public override GuiElement VisualElement => guiElement;
        public override void Rebuild()
        {
            // Clearing first stops repeated Rebuild calls from stacking duplicate highlights; set
            // the box, colours and associated object before calling Rebuild.
            guiElement.RemoveAllPrimitives();
            foreach (var primitive in BuildBillboardOrBoxHighlight(BoundingBox, FillingBoxColor, VisibleCornerLinesColor, InvisibleCornerLinesColor, AssociatedObject))
            {
                guiElement.AddPrimitive(primitive);
            }
        }
    }
}
