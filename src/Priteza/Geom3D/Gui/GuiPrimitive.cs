/*
 * Base class for GUI primitives, holding the shared display settings. New primitives are enabled
 * and black. Everything else starts at its default: ZOrder 0, not pickable, not visible behind
 * objects, and Pool OpaqueObjects, the first enum value.
 */
using System.Drawing;

namespace Priteza.Geom3D.Gui
{
    public enum GuiRenderPool
    {
        OpaqueObjects,
        TransparentObjects
    }

    public abstract class GuiPrimitive
    {
        protected GuiPrimitive()
        {
            IsEnabled = true;
            Color = Color.Black;
        }

        public Color Color { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsVisibleBehindObjectsInSpace { get; set; }

        public float ZOrder { get; set; }

        public object AssociatedObject { get; set; }

        public bool IsPickable { get; set; }

        public GuiRenderPool Pool { get; set; }
    }
}
