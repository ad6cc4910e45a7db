/*
 * A named group of GUI primitives. AddPrimitive skips null and any primitive already present,
 * using List.Contains, which compares by reference unless Equals is overridden. Primitives returns
 * the list itself, so items added through it skip those checks. ToString shows the Name.
 */
using System.Collections.Generic;

namespace Priteza.Geom3D.Gui
{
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
