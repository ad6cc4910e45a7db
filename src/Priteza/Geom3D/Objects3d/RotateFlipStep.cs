using System;

namespace Priteza.Geom3D.Objects3d
{
    public enum RotateFlipStepType
    {
        Rotate,
        Flip
    }

    // One step of turning (Angle radians about Vector) or mirroring (along Vector) an object's model.
    [Serializable]
    public class RotateFlipStep
    {
        public RotateFlipStep(RotateFlipStepType stepType, Vector3D vector, double angle)
        {
            StepType = stepType;
            Vector = vector;
            Angle = angle;
        }

        public RotateFlipStepType StepType { get; private set; }

        public Vector3D Vector { get; private set; }

        public double Angle { get; private set; }

        public void Apply(Object3D geometry)
        {
            if (StepType == RotateFlipStepType.Rotate)
            {
                geometry.Rotate(Vector, Angle);
            }
            else
            {
                geometry.Flip(Vector);
            }
        }
    }
}
