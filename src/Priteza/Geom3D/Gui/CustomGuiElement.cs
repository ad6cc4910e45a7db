/*
 * A concrete GuiElement that adds nothing, so a named element can be created directly.
 */
namespace Priteza.Geom3D.Gui
{
    public class CustomGuiElement : GuiElement
    {
        public CustomGuiElement(string name) : base(name)
        {
        }
    }
}
