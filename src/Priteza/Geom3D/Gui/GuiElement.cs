using System.Collections.Generic;

namespace Priteza.Geom3D.Gui
{
    /// <summary>
    /// A named set of GUI primitives (highlights, markers, dimension lines) that the 3D view draws over its scene
    /// once the element is added to the view; the view draws the primitives the element holds at that time.
    /// </summary>
    public abstract class GuiElement
    {
        private readonly List<GuiPrimitive> primitives = new List<GuiPrimitive>();

        protected GuiElement(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public IList<GuiPrimitive> Primitives
        {
            get { return primitives; }
        }

        public void AddPrimitive(GuiPrimitive primitive)
        {
            if (primitive != null && !primitives.Contains(primitive))
            {
                primitives.Add(primitive);
            }
        }

        public void RemoveAllPrimitives()
        {
            primitives.Clear();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
