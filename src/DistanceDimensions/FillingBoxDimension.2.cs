using System.Drawing;

namespace DistanceDimensions
{
    internal partial class FillingBoxDimension
    {
        public FillingBoxDimension()
        {
        }

        /// <param name="fillingBoxColor">The colour the box is filled with.</param>
        /// <param name="name">What the box shows (for the tool's debugging).</param>
        public FillingBoxDimension(Color fillingBoxColor, string name)
        {
            FillingBoxColor = fillingBoxColor;
            Name = name;
        }

        public string Name { get; private set; }
    }
}
