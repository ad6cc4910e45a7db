namespace Priteza.Geom3D
{
    // The parameters of a box texture mapping: the box size (mm), its rotation (radians) and its position (mm).
    public class TextureMappingInfo
    {
        public TextureMappingInfo(double length, double width, double height, double rotationX, double rotationY, double rotationZ, double translationX, double translationY, double translationZ)
        {
            Length = length;
            Width = width;
            Height = height;
            RotationX = rotationX;
            RotationY = rotationY;
            RotationZ = rotationZ;
            TranslationX = translationX;
            TranslationY = translationY;
            TranslationZ = translationZ;
        }

        public double Length { get; private set; }

        public double Width { get; private set; }

        public double Height { get; private set; }

        public double RotationX { get; private set; }

        public double RotationY { get; private set; }

        public double RotationZ { get; private set; }

        public double TranslationX { get; private set; }

        public double TranslationY { get; private set; }

        public double TranslationZ { get; private set; }
    }
}
