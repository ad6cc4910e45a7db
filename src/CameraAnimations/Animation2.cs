using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.UI.AnimationEvents;
using Priteza.Geom3D;

namespace CameraAnimations
{
    /// <summary>
    /// One timed camera or scene change driven by the ticks of a CameraAnimation (or by its own stepping loop).
    /// The obfuscated members (czg, czf ...) are the same state under the names ViewpointPathAnimation uses.
    /// </summary>
    public abstract class Animation2
    {
        protected bool running;
        protected DateTime startingMoment;
        /// <summary>The speed or duration number given to the constructor (0: internalDuration was given).</summary>
        protected double duration;
        protected TimeSpan internalDuration;
        protected AnimationEffectType sourceAnimationEffect = AnimationEffectType.EaseInOutCubic;
        protected AnimationEffectType targetAnimationEffect = AnimationEffectType.EaseInOutCubic;

        /// <summary>Called with the camera of every step.</summary>
        public Action<Camera> CameraStep;
        /// <summary>Called with the camera of every step after the scene took it.</summary>
        public Action<Camera> CameraUpdated;
        /// <summary>Called once when the animation has reached its end.</summary>
        public Action AnimationEnded;

        protected Animation2(TimeSpan duration)
        {
            internalDuration = duration;
        }

        protected Animation2(double duration)
        {
            this.duration = duration;
        }

        protected bool czg { get { return running; } set { running = value; } }
        protected DateTime czf { get { return startingMoment; } set { startingMoment = value; } }
        protected double czo { get { return duration; } set { duration = value; } }
        protected TimeSpan czn { get { return internalDuration; } set { internalDuration = value; } }
        protected AnimationEffectType czh { get { return sourceAnimationEffect; } set { sourceAnimationEffect = value; } }
        protected AnimationEffectType czi { get { return targetAnimationEffect; } set { targetAnimationEffect = value; } }
        protected Action<Camera> czl { get { return CameraStep; } set { CameraStep = value; } }
        protected Action<Camera> czm { get { return CameraUpdated; } set { CameraUpdated = value; } }
        protected Action czk { get { return AnimationEnded; } set { AnimationEnded = value; } }

        public bool IsRunning
        {
            get { return running; }
        }

        public virtual void Start()
        {
            running = true;
            startingMoment = DateTime.Now;
        }

        public virtual void Stop()
        {
            running = false;
        }

        /// <summary>Sets what is done when the animation ends.</summary>
        public Animation2 ChangeEffectAnimationEnded(Action animationEnded)
        {
            AnimationEnded = animationEnded;
            return this;
        }

        /// <summary>Sets the easing at the start and at the end of the animation.</summary>
        public Animation2 ChangeEffect(AnimationEffectType source, AnimationEffectType target)
        {
            sourceAnimationEffect = source;
            targetAnimationEffect = target;
            return this;
        }

        /// <summary>Moves the start later by a pause, so that the animation goes on where it stopped.</summary>
        internal void Delay(TimeSpan pause)
        {
            startingMoment += pause;
        }

        protected virtual void UpdateCamera(Camera camera)
        {
        }

        protected virtual void Update(Camera camera)
        {
            UpdateCamera(camera);
        }

        protected double AnimationEffect(AnimationEffectType effect, double progress)
        {
            return Ease(effect, progress);
        }

        /// <summary>Blends from the source easing at the start to the target easing at the end.</summary>
        protected double AnimationEffect(AnimationEffectType source, AnimationEffectType target, double progress)
        {
            return (1 - progress) * Ease(source, progress) + progress * Ease(target, progress);
        }

        protected double czq(AnimationEffectType effect, double progress)
        {
            return AnimationEffect(effect, progress);
        }

        protected double czq(AnimationEffectType source, AnimationEffectType target, double progress)
        {
            return AnimationEffect(source, target, progress);
        }

        /// <summary>The value at <paramref name="progress"/> (0..1) of a smooth curve through evenly timed keyframes.</summary>
        protected double czq(double[] keyframes, double progress)
        {
            return keyframes.Length == 1 ? keyframes[0] : Interpolation.CatmullRom(keyframes, Math.Max(0, Math.Min(1, progress)));
        }

        protected double czq(IEnumerable<double> keyframes, double progress)
        {
            return czq(keyframes.ToArray(), progress);
        }

        public static double Ease(AnimationEffectType effect, double x)
        {
            switch (effect)
            {
                case AnimationEffectType.EaseInCubic: return Easing.EaseInCubic(x);
                case AnimationEffectType.EaseOutCubic: return Easing.EaseOutCubic(x);
                case AnimationEffectType.EaseOutSine: return Easing.EaseOutSine(x);
                case AnimationEffectType.EaseInOutCubic: return Easing.EaseInOutCubic(x);
                case AnimationEffectType.EaseInOutQuad: return Easing.EaseInOutQuad(x);
                case AnimationEffectType.EaseInOutBack: return Easing.EaseInOutBack(x);
                default: return Easing.Linear(x);
            }
        }
    }
}
