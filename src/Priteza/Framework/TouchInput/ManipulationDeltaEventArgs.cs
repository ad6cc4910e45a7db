using System;
using Priteza.Geom2D;

namespace Priteza.Framework.TouchInput
{
    /// <summary>A step of a touch manipulation: moved by <see cref="Translation"/> pixels, scaled by <see cref="Scale"/>, turned by <see cref="Rotation"/> radians.</summary>
    public class ManipulationDeltaEventArgs : EventArgs
    {
        public ManipulationDeltaEventArgs(Point2D origin, Vector2D translation, double scale, double rotation)
        {
            Origin = origin;
            Translation = translation;
            Scale = scale;
            Rotation = rotation;
        }

        public Point2D Origin { get; private set; }

        public Vector2D Translation { get; private set; }

        public double Scale { get; private set; }

        public double Rotation { get; private set; }
    }
}
