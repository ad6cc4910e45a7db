using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.AnimationEvents;
using Priteza.Geom3D;
using Priteza3D.Exporter;
using Priteza.Datamodel.Viewpoints;

namespace CameraAnimations
{
    /// <summary>
    /// This class runs a camera animation along a viewpoint path in a fixed number of calculation steps.
    /// </summary>
    public class MultiPartTween : ViewpointPathAnimation
    {
        private int calculationsPerSecond;

        /// <summary>
        /// A stepped camera animation along a viewpoint path.
        /// </summary>
        /// <param name="duration">The duration of the animation</param>
        /// <param name="calculationsPerSecond">How many times the scene should change in a second</param>
        public MultiPartTween(TimeSpan duration, int calculationsPerSecond) : base (duration)
        {
            this.calculationsPerSecond = calculationsPerSecond;
        }

        /// <summary>
        /// A stepped camera animation along a viewpoint path.
        /// </summary>
        /// <param name="duration">The duration of the animation</param>
        /// <param name="calculationsPerSecond">How many times the scene should change in a second</param>
        public MultiPartTween(double duration, int calculationsPerSecond) : base(duration)
        {
            this.calculationsPerSecond = calculationsPerSecond;
        }

        /// <summary>
        /// Method invoked when animation is starting.
        /// </summary>
        public override void Start()
        {
            running = true;
            // A zero duration leaves internalDuration as it is instead of deriving it from the
            // path.
            if (duration != 0)
            {
                this.internalDuration = GetPathDuration(duration);
            }
            RunCalculations();
        }

        /// <summary>
        /// All steps run in one loop with no waiting between them. running is checked before each
        /// step, so Stop ends the loop without raising AnimationEnded.
        /// </summary>
        private void RunCalculations()
        {
            // Example: 2 s at 30 calculations per second gives 60 steps.
            int allStepCount = (int)(this.internalDuration.TotalSeconds * calculationsPerSecond);
            // This reduces to 1 / allStepCount, for example 1 / 60. With zero steps it is infinite
            // and the next clamp yields one step at 1.
            double interval = this.internalDuration.TotalMilliseconds / allStepCount / this.internalDuration.TotalMilliseconds;
            double steps = 0;
            do
            {
                if (!running) return;
                steps += interval;
                // Clamping makes the last step land exactly on 1, which ends the loop; a zero
                // duration runs a single step.
                steps = (internalDuration.TotalMilliseconds == 0 || steps > 1) ? 1 : steps;
                AnimationStep(steps);
            }
            while (steps < 1);
            if (AnimationEnded != null)
            {
                AnimationEnded();
            }
        }

        /// <summary>
        /// Method invoked before the animation is going to stop.
        /// </summary>
        public override void Stop()
        {
            running = false;
        }

        /// <summary>
        /// Calculates one step of the animation
        /// </summary>
        /// <param name="progress"></param>
        private void AnimationStep(double progress)
        {
            //Methods invoked in the same order :

            //1.) Existing camera is cloned 
            Camera newSceneCamera = Get.Camera.Clone();

            // 2.) Progress is calculated with the AnimationEffect method,
            // it is based on the sourceAnimationEffect and targetAnimationEffect parameters
            double calculatedProgress;
            // Equal effects use the single-effect overload.
            if (sourceAnimationEffect == targetAnimationEffect)
            {
                calculatedProgress = AnimationEffect(sourceAnimationEffect, progress);
            }
            else
            {
                calculatedProgress = AnimationEffect(sourceAnimationEffect, targetAnimationEffect, progress);
            }

            // 3.) newSceneCamera is updated by the orientations
            if (HasOrientations)
            {
                ApplyOrientations(OrientationVectors, calculatedProgress, newSceneCamera);

            }
            // 4.) newSceneCamera is updated by the path points, offsets and angles of view
            if (HasPathPoints)
            {
                ApplyLocations(PathPoints, calculatedProgress, newSceneCamera);
                // Offsets and angles of view are optional and are only applied when path points
                // exist.
                if (Offsets != null) ApplyOffsets(Offsets, calculatedProgress, newSceneCamera);
                if (AnglesOfView != null) ApplyAnglesOfView(AnglesOfView, calculatedProgress, newSceneCamera);
            }

            //5.) CameraStep handlers are invoked with newSceneCamera
            if (CameraStep != null)
            {
                CameraStep(newSceneCamera);
            }

            //6.) The view is refreshed with newSceneCamera
            RefreshView(newSceneCamera);
        }
    }
}
