/*
 * Moves a camera through a list of viewpoints: it rests at each for ViewpointStopDuration ms, then
 * eases to the next over a share of ViewpointsSequenceDuration, writing the camera and drawing on
 * each step and raising events as viewpoints are left and reached. Steps come from a WinForms
 * timer timed by a stopwatch for previews and single flights, or from a synchronous loop with
 * fixed frame times for video. The camera rests at index while target is −1 and otherwise flies
 * from index to target, with phaseStart marking when the current rest or flight began. Step does
 * nothing until IsAnimationStarted is set, as Begin and FlyTo do.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CameraAnimations;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public class ViewpointsAnimator : IViewpointsAnimator
    {
        public interface ICameraForUpdateProvider
        {
            Camera Camera { get; }
        }

        private readonly Timer timer = new Timer();
        private readonly Stopwatch clock = new Stopwatch();
        private readonly Random random = new Random();
        private Viewpoint[] viewpoints = new Viewpoint[0];
        private int index;
        private int target = -1;
        /// <summary>
        /// Advanced by fixed durations rather than set to now, so phase timing does not drift when
        /// frames are late.
        /// </summary>
        private double phaseStart;
        private bool singleFlight;
        private bool looping;
        private bool stepping;

        public ViewpointsAnimator(ICameraForUpdateProvider cameraProvider)
        {
            CameraProvider = cameraProvider;
            // Ticks feed the stopwatch's elapsed ms to Step; StartTimer restarts it at 0 to match
            // a phaseStart of 0.
            timer.Tick += (sender, e) => Step(clock.Elapsed.TotalMilliseconds);
        }

        public event Action<Viewpoint, Viewpoint> BeforeReachingVP;
        public event Action<Viewpoint, Viewpoint> AfterReachingVP;
        public event Action<Viewpoint> ShowFirstVP;
        public event Action<Viewpoint> ViewpointReached;
        public event Action<Viewpoint> ViewpointShowEnd;
        public event EventHandler AnimationEnded;
        public event EventHandler AnimationBreak;

        public ICameraForUpdateProvider CameraProvider { get; private set; }

        public IViewpointsAnimatorDrawController DrawController { get; set; }

        public IViewpointsAnimatorTimeController TimeController { get; set; }

        public int ViewpointsSequenceDuration { get; set; } = 10000;

        public int ViewpointStopDuration { get; set; } = 2000;

        public bool Loop { get; set; }

        public bool ShowRandomViewpoint { get; set; }

        public bool IsAnimationStarted { get; protected set; }

        public bool IsPaused { get; private set; }

        public Viewpoint[] Viewpoints
        {
            get { return viewpoints; }
        }

        public Viewpoint CurrentViewpoint
        {
            get { return viewpoints.Length > 0 ? viewpoints[index] : null; }
        }

        protected double FrameDuration
        {
            // Defaults to 40 ms (25 fps) when there is no controller or its value is not positive.
            get { return TimeController != null && TimeController.FrameDuration > 0 ? TimeController.FrameDuration : 40; }
        }

        private double FlightDuration
        {
            // n − 1 flights share the sequence time, with each input held at least 1: 10000 ms
            // over 3 viewpoints gives 5000 ms per flight.
            get { return Math.Max(1.0, ViewpointsSequenceDuration) / Math.Max(1, viewpoints.Length - 1); }
        }

        public void LoadViewpoints(Viewpoint[] viewpoints)
        {
            this.viewpoints = viewpoints ?? new Viewpoint[0];
            index = 0;
        }

        public virtual void BeginAnimationForVideo()
        {
            if (!Begin(false))
            {
                return;
            }
            // Time is frame × FrameDuration, not wall time, so each frame advances exactly one
            // frame length however long drawing takes. With 3 viewpoints, default durations and 40
            // ms frames, frames 0 to 400 cover 0 to 16000 ms, and the run ends on the last one.
            for (int frame = 0; IsAnimationStarted; frame++)
            {
                if (TimeController != null && TimeController.IsCanceled)
                {
                    Finish();
                    break;
                }
                Step(frame * FrameDuration);
            }
        }

        public virtual void BeginAnimationForVideoPreview()
        {
            if (Begin(Loop))
            {
                StartTimer();
            }
        }

        public void PauseAnimation()
        {
            // Acts only while the timer runs, so a video run cannot be paused; stopping the clock
            // freezes now, and ResumeAnimation carries on from the same moment.
            if (timer.Enabled)
            {
                timer.Stop();
                clock.Stop();
                IsPaused = true;
            }
        }

        public void ResumeAnimation()
        {
            if (IsPaused)
            {
                IsPaused = false;
                clock.Start();
                timer.Start();
            }
        }

        public virtual void BreakAnimation()
        {
            if (Stop())
            {
                AnimationBreak?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void EndAnimation()
        {
            Finish();
        }

        public void SetNextViewpoint()
        {
            JumpTo(NextIndex(true));
        }

        public void SetPreviousViewpoint()
        {
            JumpTo(PreviousIndex());
        }

        public void GotoNextViewpoint()
        {
            FlyTo(NextIndex(true));
        }

        public void GotoPrevViewpoint()
        {
            FlyTo(PreviousIndex());
        }

        protected void Finish()
        {
            if (Stop())
            {
                AnimationEnded?.Invoke(this, EventArgs.Empty);
            }
        }

        private bool Begin(bool loop)
        {
            BreakAnimation();
            if (viewpoints.Length == 0)
            {
                AnimationEnded?.Invoke(this, EventArgs.Empty);
                return false;
            }
            looping = loop;
            singleFlight = false;
            index = 0;
            target = -1;
            phaseStart = 0;
            IsAnimationStarted = true;
            ShowFirstVP?.Invoke(viewpoints[0]);
            ViewpointReached?.Invoke(viewpoints[0]);
            return true;
        }

        private void StartTimer()
        {
            timer.Interval = Math.Max(1, (int)FrameDuration);
            clock.Restart();
            timer.Start();
        }

        private bool Stop()
        {
            // Returns whether a run was active, so each run raises AnimationEnded or
            // AnimationBreak at most once.
            timer.Stop();
            clock.Stop();
            IsPaused = false;
            if (!IsAnimationStarted)
            {
                return false;
            }
            IsAnimationStarted = false;
            return true;
        }

        // Moves the camera to where it is now milliseconds after the start and draws.
        private void Step(double now)
        {
            // A step arriving while another step's handlers still run, for example if one pumps
            // messages, is dropped.
            if (!IsAnimationStarted || stepping)
            {
                return;
            }
            stepping = true;
            try
            {
                StepAt(now);
            }
            finally
            {
                stepping = false;
            }
        }

        private void StepAt(double now)
        {
            bool finished = false;
            // A late frame may pass several phases in one call; the guard caps them at 2n + 3 so
            // zero or tiny durations cannot spin endlessly, leaving the rest for later calls.
            for (int guard = 0; guard <= 2 * viewpoints.Length + 2; guard++)
            {
                if (target < 0)
                {
                    if (now - phaseStart < ViewpointStopDuration)
                    {
                        break;
                    }
                    // With no next viewpoint the run ends once this rest is over; a single
                    // viewpoint is shown for ViewpointStopDuration and then the run finishes.
                    int next = NextIndex(looping);
                    if (next < 0)
                    {
                        finished = true;
                        break;
                    }
                    ViewpointShowEnd?.Invoke(viewpoints[index]);
                    AfterReachingVP?.Invoke(viewpoints[index], viewpoints[next]);
                    target = next;
                    phaseStart += ViewpointStopDuration;
                }
                else
                {
                    if (now - phaseStart < FlightDuration)
                    {
                        break;
                    }
                    // Arrival raises BeforeReachingVP before index moves, then ViewpointReached
                    // for the new index.
                    BeforeReachingVP?.Invoke(viewpoints[index], viewpoints[target]);
                    index = target;
                    target = -1;
                    phaseStart += FlightDuration;
                    ViewpointReached?.Invoke(viewpoints[index]);
                    if (singleFlight)
                    {
                        finished = true;
                        break;
                    }
                }
            }
            // The camera is changed on a clone and assigned back in one go; camera state that
            // Apply or Interpolate does not write keeps its current value.
            Camera camera = CameraProvider.Camera.Clone();
            if (target < 0)
            {
                viewpoints[index].Apply(camera);
            }
            else
            {
                // Progress is elapsed flight time over FlightDuration, capped at 1: 2500 ms into a
                // 5000 ms flight gives 0.5 before easing.
                double progress = Math.Min(1, (now - phaseStart) / FlightDuration);
                TweenBase.Interpolate(viewpoints[index], viewpoints[target], Easing.EaseInOutCubic(progress), camera);
            }
            CameraProvider.Camera.Assign(camera);
            DrawController?.Draw();
            if (finished)
            {
                // Finish follows the draw, so the final viewpoint is shown before AnimationEnded.
                Finish();
            }
        }

        private int NextIndex(bool wrap)
        {
            if (viewpoints.Length < 2)
            {
                return -1;
            }
            if (ShowRandomViewpoint && wrap)
            {
                // Picks one of the n − 1 other viewpoints, shifted past the current one: with n 4
                // and index 1, the values 0, 1, 2 map to 0, 2, 3.
                int i = random.Next(viewpoints.Length - 1);
                return i >= index ? i + 1 : i;
            }
            return index + 1 < viewpoints.Length ? index + 1 : (wrap ? 0 : -1);
        }

        private int PreviousIndex()
        {
            return viewpoints.Length < 2 ? -1 : (index + viewpoints.Length - 1) % viewpoints.Length;
        }

        private void JumpTo(int i)
        {
            if (i < 0)
            {
                return;
            }
            index = i;
            target = -1;
            // The rest restarts at the clock's current time, so a running preview stays here for a
            // full stop before moving on.
            phaseStart = clock.Elapsed.TotalMilliseconds;
            Camera camera = CameraProvider.Camera.Clone();
            viewpoints[i].Apply(camera);
            CameraProvider.Camera.Assign(camera);
            DrawController?.Draw();
            ViewpointReached?.Invoke(viewpoints[i]);
        }

        private void FlyTo(int i)
        {
            if (i < 0)
            {
                return;
            }
            // Ends any running animation with AnimationBreak, then flies once from the current
            // index on the timer, raising AfterReachingVP but not ViewpointShowEnd; arrival
            // finishes with AnimationEnded.
            BreakAnimation();
            IsAnimationStarted = true;
            singleFlight = true;
            looping = false;
            target = i;
            phaseStart = 0;
            AfterReachingVP?.Invoke(viewpoints[index], viewpoints[i]);
            StartTimer();
        }
    }
}
