/*
 * A mural that carries its own Material, which the constructor creates from a fixed RGB colour.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class CounterTopMural : Mural
    {
        public CounterTopMural(double width, double thickness, double height) : base(width, thickness, height)
        {
            Material = new Material(Color.FromArgb(220, 215, 205));
        }

        public Material Material { get; set; }
    }
}
