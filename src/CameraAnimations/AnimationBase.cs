/*
 * Base class for timed camera animations. Start records the start moment, and Delay moves it
 * forward by a pause length so that elapsed time leaves out the pause. Subclasses override
 * UpdateCamera to write one frame. The helpers map a progress value through one easing curve or
 * through a blend of a source and a target curve, and sample keyframe arrays with Catmull-Rom. The
 * fluent setters return the instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.UI.AnimationEvents;
using Priteza.Geom3D;

namespace CameraAnimations
{
    public abstract class AnimationBase
    {
        protected bool running;
        protected DateTime startingMoment;
        protected double duration;
        protected TimeSpan internalDuration;
        /// <summary>
        /// Both ends default to ease-in-out cubic until ChangeEffect replaces them.
        /// </summary>
        protected AnimationEffectType sourceAnimationEffect = AnimationEffectType.EaseInOutCubic;
        protected AnimationEffectType targetAnimationEffect = AnimationEffectType.EaseInOutCubic;

        public Action<Camera> CameraStep;
        public Action<Camera> CameraUpdated;
        public Action AnimationEnded;

        /// <summary>
        /// Sets only internalDuration; duration stays zero.
        /// </summary>
        protected AnimationBase(TimeSpan duration)
        {
            internalDuration = duration;
        }

        /// <summary>
        /// Sets only duration; internalDuration stays zero.
        /// </summary>
        protected AnimationBase(double duration)
        {
            this.duration = duration;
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

        public AnimationBase ChangeEffectAnimationEnded(Action animationEnded)
        {
            AnimationEnded = animationEnded;
            return this;
        }

        public AnimationBase ChangeEffect(AnimationEffectType source, AnimationEffectType target)
        {
            sourceAnimationEffect = source;
            targetAnimationEffect = target;
            return this;
        }

        internal void Delay(TimeSpan pause)
        {
            // A 3 s pause moves a start moment of 10:00:00 to 10:00:03, so progress continues from
            // where it stopped.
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

        protected double AnimationEffect(AnimationEffectType source, AnimationEffectType target, double progress)
        {
            // The weight moves from source to target as progress grows: pure source at 0, pure
            // target at 1, and the average of both curves at 0.5.
            return (1 - progress) * Ease(source, progress) + progress * Ease(target, progress);
        }

        protected double SampleKeyframes(double[] keyframes, double progress)
        {
            // A single keyframe is returned as is; progress is clamped to 0..1, so 1.2 samples at
            // 1.
            return keyframes.Length == 1 ? keyframes[0] : Interpolation.CatmullRom(keyframes, Math.Max(0, Math.Min(1, progress)));
        }

        protected double SampleKeyframes(IEnumerable<double> keyframes, double progress)
        {
            return SampleKeyframes(keyframes.ToArray(), progress);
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
                // Any effect not listed here eases linearly.
                default: return Easing.Linear(x);
            }
        }
    }
}
