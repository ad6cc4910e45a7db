/*
 * Drives the camera animations of a view: a tour through a list of viewpoints, a fly-around above
 * the current level, animation of room objects, and a blocking move between two viewpoints. Every
 * animation except the move is started through Run, which stores the ticker in m_PathInterpolator,
 * hooks its ended and viewpoint-reached events and sets IsAnimating and IsPaused. NewTicker and
 * Play call Stop first, so at most one ticker from this class runs at a time. The tour comes from
 * the collection passed to the constructor, or else from the document's checked viewpoints, and
 * CurrentFrame is the tour index that the navigation methods clamp or wrap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using App.RoomEditor;
using AnimationShapeDemo;
using CameraAnimations;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.UI.AnimationEvents;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Animation
{
    public partial class ViewpointAnimator
    {
        /// <summary>
        /// Backing field of IsLooping. It is read when a ticker or tour is built, and when a
        /// fly-around ends to decide whether it restarts.
        /// </summary>
        private bool m_loop;
        /// <summary>
        /// The tween MoveCamera is running. Run clears it, and MoveCamera's step callback stops its
        /// tween once this no longer refers to it, so a newer animation cancels a running move.
        /// </summary>
        private SteppedTween m_tween;

        public ViewpointAnimator(PickableView view, ViewpointCollection viewpoints)
        {
            AnimationData = view;
            Viewpoints = viewpoints;
            EnableAnimation = true;
            EnableFlyAround = true;
        }

        public TimeSpan SegmentDuration { get; set; } = TimeSpan.FromSeconds(4);

        public TimeSpan FlyAroundDuration { get; set; } = TimeSpan.FromSeconds(20);

        public TimeSpan ElementAnimationDuration { get; set; } = TimeSpan.FromSeconds(1.5);

        public TimeSpan MoveDuration { get; set; } = TimeSpan.FromSeconds(1.5);

        public bool IsLooping
        {
            get { return m_loop; }
            set { m_loop = value; }
        }

        public Viewpoint GetCurrentViewpoint()
        {
            ViewpointCollection tour = TourViewpoints();
            if (tour.Count > 0)
            {
                // Clamps the frame to the tour, e.g. CurrentFrame 7 with 5 viewpoints gives index
                // 4, and -1 gives 0.
                return tour[Math.Max(0, Math.Min(CurrentFrame, tour.Count - 1))];
            }
            // With an empty tour, an unnamed viewpoint filled from the current camera stands for
            // the current view.
            Viewpoint viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(Get.Camera);
            return viewpoint;
        }

        public void FlyAroundRoom()
        {
            Level level = Get.CurLevel;
            // A fly-around needs the flag set and a current level that has a current room.
            if (!EnableFlyAround || level?.CurrentRoom == null)
            {
                return;
            }
            BoundingBox bounds = ViewpointFactory.GetLevelBounds(level);
            List<Viewpoint> path = ViewpointFactory.CreateViewpointsWithGap(bounds);
            foreach (Viewpoint viewpoint in path)
            {
                // Lifts each path point above the level to MaxZ + SizeZ/2 (Z from 0 to 3000 gives
                // 4500), then aims a scratch camera at the box centre to get pan and tilt; Offset
                // is the distance to that centre.
                viewpoint.Location = new Point3D(viewpoint.X, viewpoint.Y, bounds.MaxZ + bounds.SizeZ / 2);
                Camera camera = new Camera { Location = viewpoint.Location };
                camera.LookAt(new Vector3D(viewpoint.Location, bounds.CenterPoint));
                viewpoint.Pan = camera.Pan;
                viewpoint.Tilt = camera.Tilt;
                viewpoint.Offset = viewpoint.Location.Distance(bounds.CenterPoint);
            }
            // Repeating the first point closes the path, so the flight ends where it began.
            path.Add(path[0]);
            CameraAnimation ticker = NewTicker();
            ViewpointPathAnimation flight = new ViewpointPathAnimation(FlyAroundDuration, ticker);
            flight.SetPathPoints(path).SetOrientations(path).ChangeEffect(AnimationEffectType.Linear, AnimationEffectType.Linear);
            // When looping, the flight restarts itself each time it ends.
            flight.ChangeEffectAnimationEnded(() => { if (IsLooping) flight.Start(); });
            flight.Start();
            Run(ticker);
            Get.UIManager?.StandardToolBar3D?.UpdateFlyAroundRoomButton(true);
            if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                ShowPathDemo();
            }
        }

        public void AnimateElement(RoomElement element)
        {
            RoomObject roomObject = element as RoomObject;
            if (roomObject != null)
            {
                AnimateRoomObjects(new List<RoomObject> { roomObject });
            }
        }

        public void AnimateAllElements()
        {
            AnimateRoomObjects(Get.CurRoom?.RoomObjects.ToList() ?? new List<RoomObject>());
        }

        public void AnimateRoomObjects(List<RoomObject> objects)
        {
            // Objects with no transformable geometry are dropped first, so a list of only such
            // objects starts nothing.
            objects = objects.Where(o => o.GetTransformableGeometries().Count > 0).ToList();
            if (!EnableAnimation || objects.Count == 0)
            {
                return;
            }
            CameraAnimation ticker = NewTicker();
            new RoomObjectAnimation(objects, ElementAnimationDuration, ticker).ChangeEffectAnimationEnded(() =>
            {
                // When the motion ends, each object is invalidated and a single update is fired to
                // redraw the final state.
                objects.ForEach(Updator.Invalidate);
                Updator.FireUpdate();
            }).Start();
            Run(ticker);
            Get.UIManager?.StandardToolBar3D?.UpdateAnimateButton(true);
        }

        public void Play()
        {
            // While a ticker runs, Play toggles pause and resume instead of starting a new tour.
            if (IsAnimating && m_PathInterpolator != null)
            {
                if (IsPaused)
                    m_PathInterpolator.Resume();
                else
                    m_PathInterpolator.Pause();
                IsPaused = !IsPaused;
                return;
            }
            ViewpointCollection tour = TourViewpoints();
            if (!EnableAnimation || tour.Count == 0)
            {
                return;
            }
            Stop();
            CurrentFrame = 0;
            // LastFrame is the index of the last tour viewpoint.
            LastFrame = tour.Count - 1;
            Run(new SegmentedViewpointAnimation(Source(), SegmentDuration, tour, IsLooping));
            Get.UIManager?.StandardToolBar3D?.UpdateAnimateButton(true);
        }

        public void Reset()
        {
            Stop();
            CurrentFrame = 0;
            // Shows the first tour viewpoint after stopping.
            ApplyCurrentViewpoint();
        }

        public void Restart()
        {
            Reset();
            Play();
        }

        public void SetNextViewpoint()
        {
            int count = TourViewpoints().Count;
            if (count > 0)
            {
                // Wraps around, e.g. frame 4 of 5 viewpoints goes to 0.
                CurrentFrame = (CurrentFrame + 1) % count;
                ApplyCurrentViewpoint();
            }
        }

        public void StopAndResetFrames()
        {
            Stop();
            CurrentFrame = 0;
            // An empty tour gives LastFrame -1.
            LastFrame = TourViewpoints().Count - 1;
        }

        public void Finish()
        {
            Stop();
            // Math.Max keeps frame 0 when the tour is empty.
            CurrentFrame = Math.Max(0, TourViewpoints().Count - 1);
            ApplyCurrentViewpoint();
        }

        public void Detach()
        {
            Stop();
            m_pathDemo?.Close();
            AnimationData = null;
        }

        public void MoveCamera(Viewpoint from, Viewpoint to)
        {
            if (from == null || to == null)
            {
                return;
            }
            Stop();
            // Runs on the calling thread and returns only when the tween ends. Each step renders,
            // sleeps to hold 30 steps per second and pumps window messages.
            const int rate = 30;
            Stopwatch clock = Stopwatch.StartNew();
            int steps = 0;
            SteppedTween tween = m_tween = new SteppedTween(MoveDuration, rate);
            tween.SetViewpoints(from, to);
            IsAnimating = true;
            tween.CameraUpdated = camera =>
            {
                Updator.FireUpdate();
                AnimationData?.Adapter.DrawScene(true);
                // Step 3 is due at 100 ms. At 80 ms elapsed the loop sleeps 20 ms; if it is
                // behind, it does not sleep.
                int wait = (int)(++steps * 1000.0 / rate - clock.ElapsedMilliseconds);
                if (wait > 0)
                    Thread.Sleep(wait);
                // Pumping messages lets UI input such as Stop or a new animation run during the
                // blocking loop. The check after it then ends the tween.
                Application.DoEvents();
                if (!IsAnimating || m_tween != tween)
                    tween.Stop();
            };
            tween.Start();
            // Clears the state only if no newer tween replaced this one while messages were
            // pumped.
            if (m_tween == tween)
            {
                m_tween = null;
                IsAnimating = false;
            }
        }

        public void ShowPathDemo()
        {
            // The form is reused unless it was never made or has been disposed.
            if (m_pathDemo == null || m_pathDemo.IsDisposed)
            {
                m_pathDemo = new AnimationShapeForm();
            }
            m_pathDemo.LoadLevelGeometry();
            m_pathDemo.RefreshView();
            m_pathDemo.Show();
        }

        private ViewpointCollection TourViewpoints()
        {
            if (Viewpoints != null)
            {
                return Viewpoints;
            }
            List<Viewpoint> all = Get.Document?.Viewpoints ?? new List<Viewpoint>();
            // Checked viewpoints only, or every viewpoint when none is checked.
            return new ViewpointCollection(all.Any(v => v.IsChecked) ? all.Where(v => v.IsChecked) : all);
        }

        private AnimatedView.ViewpointSource Source()
        {
            return new AnimatedView.ViewpointSource(AnimationData.Adapter, AnimationData.Wrapper);
        }

        private CameraAnimation NewTicker()
        {
            Stop();
            // Fly-around and object animations attach to this ticker as their clock.
            return new CameraAnimation(Source(), FlyAroundDuration, null, IsLooping);
        }

        private void Run(CameraAnimation ticker)
        {
            // Clearing m_tween stops a running MoveCamera loop at its next step.
            m_tween = null;
            m_PathInterpolator = ticker;
            ticker.AnimationEnded += OnAnimationEnded;
            ticker.ViewpointReached += OnViewpointReached;
            IsAnimating = true;
            IsPaused = false;
            ticker.Start();
        }

        private void OnViewpointReached(Viewpoint viewpoint)
        {
            // A viewpoint outside the tour leaves CurrentFrame as it is, but the event is still
            // raised.
            int index = TourViewpoints().IndexOf(viewpoint);
            if (index >= 0)
            {
                CurrentFrame = index;
            }
            PriteZaViewpointReached?.Invoke(viewpoint);
        }
    }
}
