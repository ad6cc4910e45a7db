/*
 * Base class for tweens between a source and a target viewpoint set through SetViewpoints.
 * Interpolate writes a camera at a given progress: location, tilt, angle of view and offset are
 * blended linearly, and pan turns the shorter way round. The final camera can be applied through a
 * MoveCameraCommand.
 */
using System;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D;
using Priteza.View3D;

namespace CameraAnimations
{
    public abstract class TweenBase : AnimationBase
    {
        protected Viewpoint sourceViewpoint;
        protected Viewpoint targetViewpoint;

        protected TweenBase(TimeSpan duration) : base(duration)
        {
        }

        // duration: The duration in seconds.
        protected TweenBase(double duration) : base(duration)
        {
        }

        public TweenBase SetViewpoints(Viewpoint source, Viewpoint target)
        {
            sourceViewpoint = source;
            targetViewpoint = target;
            return this;
        }

        protected TimeSpan GetDuration(double seconds)
        {
            return TimeSpan.FromSeconds(seconds);
        }

        protected void RecalculateStepByTargetAndSourceVPs(Viewpoint source, Viewpoint target, double progress, Camera camera)
        {
            Interpolate(source, target, progress, camera);
        }

        protected void RecalculateWorkingCameraNeededAtTheEnd(Camera camera)
        {
            new MoveCameraCommand(ViewerStrings.MOVE_CAMERA, camera, true).Invoke();
        }

        public static void Interpolate(Viewpoint source, Viewpoint target, double progress, Camera camera)
        {
            Point3D a = source.Location, b = target.Location;
            camera.Location = new Point3D(a.X + (b.X - a.X) * progress, a.Y + (b.Y - a.Y) * progress, a.Z + (b.Z - a.Z) * progress);
            // IEEERemainder brings the pan difference into −π..π. Going from 350° to 10° gives
            // −340°, which becomes +20°, so the camera turns 20° and ends at 370°, not at 10°.
            double turn = Math.IEEERemainder(target.Pan - source.Pan, 2 * Math.PI);
            camera.Pan = source.Pan + turn * progress;
            camera.Tilt = source.Tilt + (target.Tilt - source.Tilt) * progress;
            camera.AngleOfView = source.AngleOfView + (target.AngleOfView - source.AngleOfView) * progress;
            camera.Offset = source.Offset + (target.Offset - source.Offset) * progress;
            // Projection can't be blended, so it switches to the target's only at progress 1.
            camera.Projection = progress < 1 ? source.Projection : target.Projection;
        }
    }
}
