/*
 * Abstract item that exposes its visual GUI element and leaves Rebuild to subclasses.
 */
using Priteza.Geom3D.Gui;

namespace DistanceDimensions
{
    public abstract class ItemBase
    {
        public abstract GuiElement VisualElement { get; }

        public abstract void Rebuild();
    }
}
