/*
 * Shows a focus point using an empty cursor and a custom GUI element. The tool allows no
 * interaction, and a reset clears its primitives and then refreshes them.
 */
using System.Windows.Forms;

using Priteza.Framework;
using Priteza.Geom3D.Gui;

namespace EditorTools
{
    internal partial class FocusPointTool : ToolBase
    {
        private BillboardPrimitive focusPointBillboard;

        private readonly Cursor toolCursor;

        private readonly CustomGuiElement focusPointGui = new CustomGuiElement("GetDistanceToPickedPointTool::m_focusPointGui");

        public FocusPointTool(ToolManager2 manager) : base(manager)
        {
            toolCursor = Get.SkinManager.GetCursorById("empty.cur");
        }

        private void ClearFocusPointGui()
        {
            focusPointGui.RemoveAllPrimitives();
        }

        public override Cursor ToolCursor => toolCursor;

        public override bool AllowsInteraction => false;

        public override Phase ToolType => Phase.A;

        public override void Reset()
        {
            base.Reset();
            // Clearing runs before RefreshFocusPoint, so anything that call adds survives the
            // reset.
            ClearFocusPointGui();
            RefreshFocusPoint();
        }
    }
}
