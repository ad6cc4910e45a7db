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
    /// <summary>
    /// The animations of a 3D view: FlyAroundRoom, AnimateElement / AnimateAllElements (open or close the movable
    /// parts), the viewpoint tour (Play, Pause, Advance = stop, Rewind) and Interpolate (move the camera from one
    /// viewpoint to another).
    /// </summary>
    public partial class ViewpointAnimator
    {
        private bool m_loop;
        private SteppedTween m_tween;

        /// <param name="view">The view whose camera and scene are animated.</param>
        /// <param name="viewpoints">The viewpoints of the tour; null: the document's checked viewpoints (all when none is checked).</param>
        public ViewpointAnimator(PickableView view, ViewpointCollection viewpoints)
        {
            AnimationData = view;
            Viewpoints = viewpoints;
            EnableAnimation = true;
            EnableFlyAround = true;
        }

        /// <summary>The time from one viewpoint of the tour to the next.</summary>
        public TimeSpan SegmentDuration { get; set; } = TimeSpan.FromSeconds(4);

        public TimeSpan FlyAroundDuration { get; set; } = TimeSpan.FromSeconds(20);

        /// <summary>The time the movable parts take to open or close.</summary>
        public TimeSpan ElementAnimationDuration { get; set; } = TimeSpan.FromSeconds(1.5);

        /// <summary>The time Interpolate takes from one viewpoint to the other.</summary>
        public TimeSpan MoveDuration { get; set; } = TimeSpan.FromSeconds(1.5);

        /// <summary>The tour and the flight around the room start again at their end.</summary>
        public bool IsLooping
        {
            get { return m_loop; }
            set { m_loop = value; }
        }

        /// <summary>The viewpoint of the tour the camera is at (a viewpoint of the camera when there is no tour).</summary>
        public Viewpoint GetCurrentViewpoint()
        {
            ViewpointCollection tour = TourViewpoints();
            if (tour.Count > 0)
            {
                return tour[Math.Max(0, Math.Min(CurrentFrame, tour.Count - 1))];
            }
            Viewpoint viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(Get.Camera);
            return viewpoint;
        }

        /// <summary>Flies the camera around the current room, half a room height above its walls, looking at its middle.</summary>
        public void FlyAroundRoom()
        {
            Level level = Get.CurLevel;
            if (!EnableFlyAround || level?.CurrentRoom == null)
            {
                return;
            }
            BoundingBox bounds = ViewpointFactory.GetLevelBounds(level);
            List<Viewpoint> path = ViewpointFactory.CreateViewpointsWithGap(bounds);
            foreach (Viewpoint viewpoint in path)
            {
                viewpoint.Location = new Point3D(viewpoint.X, viewpoint.Y, bounds.MaxZ + bounds.SizeZ / 2);
                Camera camera = new Camera { Location = viewpoint.Location };
                camera.LookAt(new Vector3D(viewpoint.Location, bounds.CenterPoint));
                viewpoint.Pan = camera.Pan;
                viewpoint.Tilt = camera.Tilt;
                viewpoint.Offset = viewpoint.Location.Distance(bounds.CenterPoint);
            }
            path.Add(path[0]);
            CameraAnimation ticker = NewTicker();
            ViewpointPathAnimation flight = new ViewpointPathAnimation(FlyAroundDuration, ticker);
            flight.SetOrientations(path).SetOrientationsFromPaths(path).ChangeEffect(AnimationEffectType.Linear, AnimationEffectType.Linear);
            flight.ChangeEffectAnimationEnded(() => { if (IsLooping) flight.Start(); });
            flight.Start();
            Run(ticker);
            Get.UIManager?.StandardToolBar3D?.UpdateFlyAroundRoomButton(true);
            if (Get.PritezaSettings.CurrentUserSettings.DevelopersMode)
            {
                ShowPathDemo();
            }
        }

        /// <summary>Opens the movable parts of the element (doors, drawers, lids) when most are closed, else closes them.</summary>
        public void AnimateElement(RoomElement element)
        {
            RoomObject roomObject = element as RoomObject;
            if (roomObject != null)
            {
                SetRoomObjects(new List<RoomObject> { roomObject });
            }
        }

        /// <summary>Opens or closes the movable parts of every object of the current room.</summary>
        public void AnimateAllElements()
        {
            SetRoomObjects(Get.CurRoom?.RoomObjects.ToList() ?? new List<RoomObject>());
        }

        public void FaceElement(RoomElement element)
        {
            AnimateElement(element);
        }

        /// <summary>Opens or closes the movable parts of the objects.</summary>
        public void SetRoomObjects(List<RoomObject> objects)
        {
            objects = objects.Where(o => o.GetTransformableGeometries().Count > 0).ToList();
            if (!EnableAnimation || objects.Count == 0)
            {
                return;
            }
            CameraAnimation ticker = NewTicker();
            new RoomObjectAnimation(objects, ElementAnimationDuration, ticker).ChangeEffectAnimationEnded(() =>
            {
                objects.ForEach(Updator.Invalidate);
                Updator.FireUpdate();
            }).Start();
            Run(ticker);
            Get.UIManager?.StandardToolBar3D?.UpdateAnimateButton(true);
        }

        /// <summary>Starts the viewpoint tour; on a running tour it pauses or goes on.</summary>
        public void Play()
        {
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
            Advance();
            CurrentFrame = 0;
            LastFrame = tour.Count - 1;
            Run(new SegmentedViewpointAnimation(Source(), SegmentDuration, tour, IsLooping));
            Get.UIManager?.StandardToolBar3D?.UpdateAnimateButton(true);
        }

        public void Stop2()
        {
            Advance();
        }

        /// <summary>Stops and goes back to the first viewpoint of the tour.</summary>
        public void Reset()
        {
            Advance();
            CurrentFrame = 0;
            Rewind();
        }

        public void Restart()
        {
            Reset();
            Play();
        }

        /// <summary>Stops an element animation.</summary>
        public void ClearRoomObjects()
        {
            Advance();
        }

        /// <summary>Shows the next viewpoint of the tour.</summary>
        public void Tick()
        {
            int count = TourViewpoints().Count;
            if (count > 0)
            {
                CurrentFrame = (CurrentFrame + 1) % count;
                Rewind();
            }
        }

        /// <summary>Stops and takes the tour's viewpoints anew.</summary>
        public void Prepare()
        {
            Advance();
            CurrentFrame = 0;
            LastFrame = TourViewpoints().Count - 1;
        }

        /// <summary>Stops at the last viewpoint of the tour.</summary>
        public void Finish()
        {
            Advance();
            CurrentFrame = Math.Max(0, TourViewpoints().Count - 1);
            Rewind();
        }

        /// <summary>Stops and lets the view go.</summary>
        public void Complete()
        {
            Advance();
            m_viewpointPlayer?.Close();
            AnimationData = null;
        }

        /// <summary>Moves the camera smoothly from one viewpoint to the other (returns when it is there).</summary>
        public void Interpolate(Viewpoint from, Viewpoint to)
        {
            if (from == null || to == null)
            {
                return;
            }
            Advance();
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
                int wait = (int)(++steps * 1000.0 / rate - clock.ElapsedMilliseconds);
                if (wait > 0)
                    Thread.Sleep(wait);
                Application.DoEvents();
                if (!IsAnimating || m_tween != tween)
                    tween.Stop();
            };
            tween.Start();
            if (m_tween == tween)
            {
                m_tween = null;
                IsAnimating = false;
            }
        }

        /// <summary>Opens the window that plots the room, the level's bounds and the path viewpoints.</summary>
        public void ShowPathDemo()
        {
            if (m_viewpointPlayer == null || m_viewpointPlayer.IsDisposed)
            {
                m_viewpointPlayer = new AnimationShapeForm();
            }
            m_viewpointPlayer.LoadLevelGeometry();
            m_viewpointPlayer.RefreshView();
            m_viewpointPlayer.Show();
        }

        private ViewpointCollection TourViewpoints()
        {
            if (Viewpoints != null)
            {
                return Viewpoints;
            }
            List<Viewpoint> all = Get.Document?.Viewpoints ?? new List<Viewpoint>();
            return new ViewpointCollection(all.Any(v => v.IsChecked) ? all.Where(v => v.IsChecked) : all);
        }

        private cw.ViewpointSource Source()
        {
            return new cw.ViewpointSource(AnimationData.Adapter, AnimationData.Wrapper);
        }

        private CameraAnimation NewTicker()
        {
            Advance();
            return new CameraAnimation(Source(), FlyAroundDuration, null, IsLooping);
        }

        private void Run(CameraAnimation ticker)
        {
            m_tween = null;
            m_PathInterpolator = ticker;
            ticker.daa += OnAnimationEnded;
            ticker.ViewpointReached += OnViewpointReached;
            IsAnimating = true;
            IsPaused = false;
            ticker.Start();
        }

        private void OnViewpointReached(Viewpoint viewpoint)
        {
            int index = TourViewpoints().IndexOf(viewpoint);
            if (index >= 0)
            {
                CurrentFrame = index;
            }
            PriteZaViewpointReached?.Invoke(viewpoint);
        }
    }
}
