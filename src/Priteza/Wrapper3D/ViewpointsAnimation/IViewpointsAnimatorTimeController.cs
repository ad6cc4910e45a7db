/*
 * ViewpointsAnimator reads both: the frame length, and a cancel flag for video runs.
 */
namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public interface IViewpointsAnimatorTimeController
    {
        // Milliseconds between two frames.
        double FrameDuration { get; }

        bool IsCanceled { get; }
    }
}
