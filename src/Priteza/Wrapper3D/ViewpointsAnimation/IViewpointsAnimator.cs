using System;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public interface IViewpointsAnimator
    {
        // Raised when the camera arrives at the second viewpoint (the first is where it came from).
        event Action<Viewpoint, Viewpoint> BeforeReachingVP;

        // Raised before the camera leaves the first viewpoint for the second.
        event Action<Viewpoint, Viewpoint> AfterReachingVP;

        event Action<Viewpoint> ShowFirstVP;

        event EventHandler AnimationEnded;

        ViewpointsAnimator.ICameraForUpdateProvider CameraProvider { get; }

        IViewpointsAnimatorDrawController DrawController { get; set; }

        IViewpointsAnimatorTimeController TimeController { get; set; }

        // Milliseconds of flight over the whole sequence of viewpoints.
        int ViewpointsSequenceDuration { get; set; }

        // Milliseconds the camera stays at each viewpoint.
        int ViewpointStopDuration { get; set; }

        bool IsAnimationStarted { get; }

        void LoadViewpoints(Viewpoint[] viewpoints);

        void BeginAnimationForVideo();

        void BeginAnimationForVideoPreview();

        void BreakAnimation();

        void EndAnimation();
    }
}
