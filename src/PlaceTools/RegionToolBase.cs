using System.Collections.Generic;
using System.Windows.Forms;
using App.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D.Gui;

namespace PlaceTools
{
    /// <summary>
    /// A tool that lays something on the regions of the surfaces: the region under the mouse is highlighted, a
    /// click (or a drag with the button down, the brush) applies the tool to it.
    /// </summary>
    internal abstract class RegionToolBase : ToolBase
    {
        private readonly CustomGuiElement hoverGui = new CustomGuiElement("RegionToolBase::m_hoverGui");
        private readonly List<Region> appliedRegions = new List<Region>();
        private Region hoveredRegion;

        protected RegionToolBase(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override EditorTools.Phase ToolMode
        {
            get { return EditorTools.Phase.Running; }
        }

        /// <summary>Whether one drag applies the tool to several regions.</summary>
        public virtual bool SupportsMultiSelect
        {
            get { return true; }
        }

        public override void Activate()
        {
            base.Activate();
            ShowGui(hoverGui);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            hoveredRegion = null;
            appliedRegions.Clear();
            hoverGui.RemoveAllPrimitives();
        }

        /// <summary>Forgets the regions of the last drag and the highlight.</summary>
        protected void UpdateRegions()
        {
            appliedRegions.Clear();
            hoveredRegion = null;
            hoverGui.RemoveAllPrimitives();
            Redraw();
        }

        /// <summary>Applies the tool to the region under the mouse.</summary>
        public virtual void Confirm()
        {
            ApplyAtMouse();
        }

        private void ApplyAtMouse()
        {
            Region region = PickedRegion();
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
            if (pressed && region != null && (SupportsMultiSelect || appliedRegions.Count == 0))
            {
                ApplyAtMouse();
                return;
            }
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
            if (InputState != null && (InputState.MouseButtons & MouseButtons.Left) != 0)
                Confirm();
            appliedRegions.Clear();
        }

        /// <summary>Lays the tool's material on <paramref name="region"/>.</summary>
        protected abstract void ApplyToRegion(Region region);
    }
}
