using Priteza.Geom3D.Gui;

namespace DistanceDimensions
{
    /// <summary>A placing aid drawn in the 3D view: its GUI element, rebuilt from its state by <see cref="Rebuild"/>.</summary>
    public abstract class ItemBase
    {
        public abstract GuiElement VisualElement { get; }

        public abstract void Rebuild();
    }
}
