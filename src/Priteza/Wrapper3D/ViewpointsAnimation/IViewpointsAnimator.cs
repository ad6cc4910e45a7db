using System;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    /// <summary>Flies a camera from viewpoint to viewpoint, for a movie (fixed steps) or live (timer).</summary>
    public interface IViewpointsAnimator
    {
        /// <summary>Raised when the camera arrives at the second viewpoint (the first is where it came from).</summary>
        event Action<Viewpoint, Viewpoint> BeforeReachingVP;

        /// <summary>Raised before the camera leaves the first viewpoint for the second.</summary>
        event Action<Viewpoint, Viewpoint> AfterReachingVP;

        /// <summary>Raised when the first viewpoint is shown at the start.</summary>
        event Action<Viewpoint> ShowFirstVP;

        event EventHandler AnimationEnded;

        ViewpointsAnimator.ICameraForUpdateProvider CameraProvider { get; }

        IViewpointsAnimatorDrawController DrawController { get; set; }

        IViewpointsAnimatorTimeController TimeController { get; set; }

        /// <summary>Milliseconds of flight over the whole sequence of viewpoints.</summary>
        int ViewpointsSequenceDuration { get; set; }

        /// <summary>Milliseconds the camera stays at each viewpoint.</summary>
        int ViewpointStopDuration { get; set; }

        bool IsAnimationStarted { get; }

        void LoadViewpoints(Viewpoint[] viewpoints);

        void BeginAnimationForVideo();

        void BeginAnimationForVideoPreview();

        void BreakAnimation();

        void EndAnimation();
    }
}
