/*
 * Runs a tween from a source viewpoint to a target viewpoint as a synchronous loop of equal
 * progress steps, so Start returns only after the last step or once running is cleared. Each step
 * clones the global camera, eases the progress and recalculates the camera between the two
 * viewpoints. It then hands the camera to CameraStep and CameraUpdated handlers.
 */
using System;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.UI.AnimationEvents;
using Priteza.Geom3D;
using Priteza3D.Exporter;

namespace CameraAnimations
{
    public class SteppedTween : TweenBase
    {
        private int calculationsPerSecond;
        /// <summary>
        /// calculationsPerSecond sets how many progress steps each second of duration is split
        /// into.
        /// </summary>
        public SteppedTween(TimeSpan duration, int calculationsPerSecond) : base(duration)
        {
            this.calculationsPerSecond = calculationsPerSecond;
        }
        public SteppedTween(double duration, int calculationsPerSecond) : base(duration)
        {
            this.calculationsPerSecond = calculationsPerSecond;
        }

        public override void Start()
        {
            running = true;
            if (duration != 0)
            {
                this.internalDuration = GetDuration(duration);
            }
            RunCalculations();
        }

        private void RunCalculations()
        {
            // Example: 2 s at 30 per second gives 60 steps of 1/60 each. A duration too short for
            // one step gives 0 steps, an infinite interval and a single step at progress 1, and a
            // zero duration is likewise forced to one step at 1.
            int allStepCount = (int)(this.internalDuration.TotalSeconds * calculationsPerSecond);
            double interval = this.internalDuration.TotalMilliseconds / allStepCount / this.internalDuration.TotalMilliseconds;
            double steps = 0;
            do
            {
                // This is checked before each step, so a Stop called from a handler ends the loop
                // without raising AnimationEnded.
                if (!running) return;
                steps += interval;
                steps = (internalDuration.TotalMilliseconds == 0 || steps > 1) ? 1 : steps;
                AnimationStep(steps);
            } 
            while (steps < 1);
            if (AnimationEnded != null)
            {
                AnimationEnded();
            }
        }

        public override void Stop()
        {
            running = false;
        }

        private void AnimationStep(double progress)
        {
            //Methods invoked in the same order :

            //1.) Existing camera is cloned 
            Camera newSceneCamera = Get.Camera.Clone();

            // 2.) Progress is calculated with the AnimationEffect method,
            // it is based on the sourceAnimationEffect and targetAnimationEffect parameters
            double calculatedProgress;
            if (sourceAnimationEffect == targetAnimationEffect)
            {
                calculatedProgress = AnimationEffect(sourceAnimationEffect, progress);
            }
            else
            {
                calculatedProgress = AnimationEffect(sourceAnimationEffect, targetAnimationEffect, progress);
            }

            // 3.) Recalculate step by target and source vp is invoked, newSceneCamera will be updated for the current position
            RecalculateStepByTargetAndSourceVPs(sourceViewpoint, targetViewpoint, calculatedProgress, newSceneCamera);

            //4.) CameraStep handlers are invoked with newSceneCamera
            if (CameraStep != null)
            {
                CameraStep(newSceneCamera);
            }
            // CameraStep handlers see the camera before this final adjustment, and CameraUpdated
            // handlers see it after.
            RecalculateWorkingCameraNeededAtTheEnd(newSceneCamera);
            if (CameraUpdated != null)
            {
                CameraUpdated(newSceneCamera);
            }
        }
    }
}
