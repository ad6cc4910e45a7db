/*
 * Drives camera animations from a 30 ms WinForms timer. On each tick it hands a clone of the scene
 * camera to every SceneCameraChanged subscriber, reports a viewpoint when the camera matches it
 * exactly, and redraws. Once no subscribers remain, it stops and raises AnimationEnded. Stop and
 * Resume find the AnimationBase subscribers through the event's invocation list. Pause records
 * when it stopped; Resume delays each animation by the paused span before restarting the timer.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom3D;

namespace CameraAnimations
{
    public class CameraAnimation
    {
        /// <summary>
        /// A WinForms timer ticks on the UI thread, about 33 times a second.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 30 };
        private DateTime pausedAt;
        /// <summary>
        /// Keeps a viewpoint from being reported again on each tick while the camera rests on it.
        /// </summary>
        private Viewpoint lastReached;

        public EventHandler AnimationEnded;

        public event EventHandler<Camera> SceneCameraChanged;

        public event Action<Viewpoint> ViewpointReached;

        public CameraAnimation(AnimatedView.ViewpointSource view, TimeSpan duration, ViewpointCollection vpColl, bool continousLoop)
        {
            View = view;
            Duration = duration;
            // A null collection becomes an empty one, so the tick loop can always iterate.
            Viewpoints = vpColl ?? new ViewpointCollection();
            ContinousLoop = continousLoop;
            timer.Tick += OnTick;
        }

        // duration: The duration in milliseconds.
        public CameraAnimation(AnimatedView.ViewpointSource view, double duration, ViewpointCollection vpColl, bool continousLoop)
            : this(view, TimeSpan.FromMilliseconds(duration), vpColl, continousLoop)
        {
        }

        public AnimatedView.ViewpointSource View { get; private set; }

        public TimeSpan Duration { get; private set; }

        public ViewpointCollection Viewpoints { get; private set; }

        public bool ContinousLoop { get; set; }

        public bool IsPaused { get; private set; }

        public virtual void Start()
        {
            IsPaused = false;
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            IsPaused = false;
            foreach (AnimationBase animation in Animations())
            {
                animation.Stop();
            }
        }

        public void Pause()
        {
            // Only a running timer is paused, so a second Pause doesn't overwrite pausedAt.
            if (timer.Enabled)
            {
                timer.Stop();
                IsPaused = true;
                pausedAt = DateTime.Now;
            }
        }

        public void Resume()
        {
            if (IsPaused)
            {
                // A 2.5 s pause shifts every animation's start moment by 2.5 s.
                TimeSpan pause = DateTime.Now - pausedAt;
                foreach (AnimationBase animation in Animations())
                {
                    animation.Delay(pause);
                }
                Start();
            }
        }

        protected virtual void RefreshScene()
        {
            View?.Adapter?.DrawScene(false);
        }

        private AnimationBase[] Animations()
        {
            Delegate[] handlers = SceneCameraChanged?.GetInvocationList() ?? new Delegate[0];
            // Keeps only handlers whose target object is an AnimationBase; static handlers and
            // other subscribers are skipped.
            return handlers.Select(h => h.Target).OfType<AnimationBase>().ToArray();
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (Get.Camera == null)
            {
                Stop();
                return;
            }
            // Subscribers get a copy of the scene camera, not the live instance.
            SceneCameraChanged?.Invoke(this, Get.Camera.Clone());
            Camera camera = Get.Camera;
            foreach (Viewpoint viewpoint in Viewpoints)
            {
                // Needs exact equality of location, pan and tilt; a camera that only comes close
                // raises nothing.
                if (viewpoint != lastReached && viewpoint.Location == camera.Location && viewpoint.Pan == camera.Pan && viewpoint.Tilt == camera.Tilt)
                {
                    lastReached = viewpoint;
                    ViewpointReached?.Invoke(viewpoint);
                }
            }
            // If a handler above stopped the timer, this tick neither redraws nor raises
            // AnimationEnded.
            if (!timer.Enabled)
            {
                return;
            }
            RefreshScene();
            // Ending depends on every handler having been removed from SceneCameraChanged.
            if (SceneCameraChanged == null)
            {
                timer.Stop();
                AnimationEnded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
