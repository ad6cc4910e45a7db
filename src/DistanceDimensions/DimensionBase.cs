/*
 * Abstract dimension that exposes a GUI root and has a Rebuild hook, which does nothing unless it
 * is overridden.
 */
using Priteza.Geom3D.Gui;

namespace DistanceDimensions
{
    public abstract class DimensionBase
    {
        public abstract GuiElement GuiRoot { get; }

        public virtual void Rebuild()
        {
        }
    }
}
