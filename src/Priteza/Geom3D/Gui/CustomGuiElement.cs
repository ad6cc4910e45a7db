namespace Priteza.Geom3D.Gui
{
    /// <summary>A GUI element whose primitives its owner adds and removes itself.</summary>
    public class CustomGuiElement : GuiElement
    {
        public CustomGuiElement(string name) : base(name)
        {
        }
    }
}
