using System.Drawing;

namespace Priteza.Geom3D.Gui
{
    /// <summary>Where the renderer draws a primitive: with the opaque GUI or after it, blended.</summary>
    public enum GuiRenderPool
    {
        OpaqueObjects,
        TransparentObjects
    }

    /// <summary>
    /// One shape of a GUI element, in the level's coordinates, standing for its AssociatedObject. Primitives are drawn
    /// over the scene in ZOrder (lower first).
    /// </summary>
    public abstract class GuiPrimitive
    {
        protected GuiPrimitive()
        {
            IsEnabled = true;
            Color = Color.Black;
        }

        public Color Color { get; set; }

        /// <summary>Only enabled primitives are drawn.</summary>
        public bool IsEnabled { get; set; }

        /// <summary>The primitive shows through the scene's objects (the stand-in draws every primitive over the scene).</summary>
        public bool IsVisibleBehindObjectsInSpace { get; set; }

        public float ZOrder { get; set; }

        public object AssociatedObject { get; set; }

        /// <summary>The engine may hit the primitive in a pick (the stand-in picks the scene's faces only).</summary>
        public bool IsPickable { get; set; }

        public GuiRenderPool Pool { get; set; }
    }
}
