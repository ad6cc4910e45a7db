using System.Collections.Generic;

namespace Priteza.Geom3D.Gui
{
    // Lines of one colour; with DashWidth > 0 they are dashed (dashes of that many pixels).
    public class ColoredLines3DPrimitive : GuiPrimitive
    {
        public ColoredLines3DPrimitive()
        {
            Lines = new List<StreightLine3D>();
        }

        public List<StreightLine3D> Lines { get; private set; }

        public uint DashWidth { get; set; }
    }
}
