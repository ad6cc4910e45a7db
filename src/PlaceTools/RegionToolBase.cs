/*
 * Base class for tools that act on surface regions under the mouse. Moving the mouse highlights
 * the hovered region in a GUI layer. Dragging with the left button applies the subclass's
 * ApplyToRegion to each region crossed. appliedRegions records what was handled in the current
 * press, so no region is applied twice; it is cleared on release, deactivation and UpdateRegions.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using App.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Gui;

namespace PlaceTools
{
    internal abstract class RegionToolBase : ToolBase
    {
        private readonly CustomGuiElement hoverGui = new CustomGuiElement("RegionToolBase::m_hoverGui");
        /// <summary>
        /// Regions already handled during the current button press.
        /// </summary>
        private readonly List<Region> appliedRegions = new List<Region>();
        /// <summary>
        /// Region whose highlight is shown now, used to skip rebuilding the highlight when the
        /// mouse stays on it.
        /// </summary>
        private Region hoveredRegion;

        protected RegionToolBase(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override EditorTools.Phase ToolMode
        {
            get { return EditorTools.Phase.Running; }
        }

        public virtual bool SupportsMultiSelect
        {
            get { return true; }
        }

        public override void Activate()
        {
            base.Activate();
            // The hover layer is shown only while the tool is active.
            ShowGui(hoverGui);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // Clears the drag record and highlight so a later activation starts fresh.
            hoveredRegion = null;
            appliedRegions.Clear();
            hoverGui.RemoveAllPrimitives();
        }

        /// <summary>
        /// Lets subclasses drop the highlight and drag record after the regions have changed, for
        /// example after they were rebuilt.
        /// </summary>
        protected void UpdateRegions()
        {
            appliedRegions.Clear();
            hoveredRegion = null;
            hoverGui.RemoveAllPrimitives();
            Redraw();
        }

        public virtual void Confirm()
        {
            ApplyAtMouse();
        }

        private void ApplyAtMouse()
        {
            Region region = PickedRegion();
            // The contains check lets a drag enter the same region again without applying it a
            // second time.
            if (region != null && !appliedRegions.Contains(region))
            {
                ApplyToRegion(region);
                appliedRegions.Add(region);
                ChangeManager.PerformUpdate();
            }
        }

        protected override void OnMouseMove()
        {
            Region region = PickedRegion();
            bool pressed = InputState != null && (InputState.MouseButtons & MouseButtons.Left) != 0;
            // Multi-select tools keep applying while dragging; other tools apply only to the first
            // region of a press.
            if (pressed && region != null && (SupportsMultiSelect || appliedRegions.Count == 0))
            {
                ApplyAtMouse();
                // While applying, the hover highlight is not updated.
                return;
            }
            // Rebuilding is skipped while the hovered region is the same, including when both are
            // null.
            if (region == hoveredRegion)
                return;
            hoveredRegion = region;
            hoverGui.RemoveAllPrimitives();
            if (region != null)
            {
                foreach (GuiPrimitive primitive in RoomHighlighter.BuildRegionHighlight(region))
                    hoverGui.AddPrimitive(primitive);
            }
            Redraw();
        }

        protected override void OnMouseUp()
        {
            // A click without movement applies here; a region already applied during the drag is
            // skipped by the contains check.
            if (InputState != null && (InputState.MouseButtons & MouseButtons.Left) != 0)
                Confirm();
            // The record is cleared on every release, so the next press can apply to the same
            // regions again.
            appliedRegions.Clear();
        }

        protected abstract void ApplyToRegion(Region region);
    }
}
