using Priteza.Geom3D.Gui;

namespace DistanceDimensions
{
    /// <summary>A dimension drawn in the 3D view (lines and the value), under its GUI element.</summary>
    public abstract class DimensionBase
    {
        public abstract GuiElement GuiRoot { get; }

        /// <summary>Rebuilds the primitives from the dimension's points and settings.</summary>
        public virtual void Rebuild()
        {
        }
    }
}
