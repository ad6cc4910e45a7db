/*
 * Creates a filling-box dimension with its color and a name that only the class can change.
 */
using System.Drawing;

namespace DistanceDimensions
{
    internal partial class FillingBoxDimension
    {
        public FillingBoxDimension(Color fillingBoxColor, string name)
        {
            FillingBoxColor = fillingBoxColor;
            Name = name;
        }

        public string Name { get; private set; }
    }
}
