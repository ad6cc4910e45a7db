/*
 * Plays the document's viewpoints as a camera animation in a 3D view. Play collects the enabled
 * viewpoints and loads them into a ViewpointsAnimator. In primary mode the animator then runs the
 * whole sequence itself; in secondary mode a repeating timer steps through the viewpoints. The
 * constructor wires the animator's events to handlers that hide each viewpoint's invisible objects
 * on arrival and show them again on leaving or on a break. Play and Pause share the isPaused flag,
 * so calling Play while paused resumes instead of restarting. MoveCamera and FaceElement reuse the
 * same animator for a single two-viewpoint transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Util.ViewPoint;
using Priteza.Geom3D;
using Priteza.Wrapper3D.ViewpointsAnimation;

namespace App.RoomEditor
{
    public partial class ViewpointAnimationController
    {
        public ViewpointAnimationController(PickableView view)
        {
            MainView = view;
            viewpoints = new ViewpointCollection();
            activeController = ViewMode2.Primary;
            // Falls back to a new WinForms context when the constructing thread has no current
            // synchronization context.
            synchronizationContext = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
            // AutoReset keeps Elapsed firing every Interval until Stop; Play sets the interval
            // before each start.
            timer = new System.Timers.Timer { AutoReset = true };
            timer.Elapsed += timer_Elapsed;
            ViewpointsAnimator = new ViewpointsAnimator(new ViewpointCameraProvider(view)) { DrawController = this };
            ViewpointsAnimator.ViewpointReached += viewpointsAnimator_ViewpointReached;
            ViewpointsAnimator.ViewpointShowEnd += viewpointsAnimator_ViewpointShowEnd;
            ViewpointsAnimator.BeforeReachingVP += viewpointsAnimator_BeforeReachingVP;
            ViewpointsAnimator.AfterReachingVP += viewpointsAnimator_AfterReachingVP;
            ViewpointsAnimator.ShowFirstVP += viewpointsAnimator_ShowFirstVP;
            ViewpointsAnimator.AnimationBreak += viewpointsAnimator_AnimationBreak;
            ViewpointsAnimator.AnimationEnded += viewpointsAnimator_AnimationEnded;
            // Added after the named handler, so on AnimationEnded the end handling runs first and
            // Stop runs after it, in subscription order.
            ViewpointsAnimator.AnimationEnded += (sender, e) => Stop();
        }

        public bool IsAnimating
        {
            // Secondary-mode playback counts as animating while only the timer is running.
            get { return IsRunning || timer.Enabled; }
        }

        public bool IsLooping
        {
            get { return Loop; }
        }

        public Viewpoint GetCurrentViewpoint()
        {
            // Falls back in order: the animator's current viewpoint, then the first loaded
            // viewpoint, then one built from the live camera.
            return ViewpointsAnimator.CurrentViewpoint ?? viewpoints.FirstOrDefault() ?? ViewpointsUtil.GetCurrentViewpoint();
        }

        public void Play()
        {
            // A paused controller is resumed through Pause, which clears the flag, instead of
            // reloading the sequence.
            if (isPaused)
            {
                Pause();
                return;
            }
            var document = Get.Document;
            // A null document yields an empty list. Empty placeholders and disabled viewpoints are
            // dropped.
            List<Viewpoint> all = document?.Viewpoints.Where(v => !(v is EmptyViewpoint) && ViewpointsUtil.IsViewpointEnabled(v)).ToList() ?? new List<Viewpoint>();
            // Runs only on a non-empty list, so document can't be null here.
            List<Viewpoint> chosen = all.Where(v => v.IsChecked || document.CheckedViewpoints.Contains(v.InnerName)).ToList();
            viewpoints.Clear();
            // The checked subset is used only when it holds at least two viewpoints; for example,
            // 1 checked out of 5 plays all 5.
            viewpoints.AddRange(chosen.Count > 1 ? chosen : all);
            if (viewpoints.Count == 0)
                return;
            foreach (Viewpoint viewpoint in viewpoints)
                viewpoint.Recreate(Get.CurRoom);
            PickableView.HitTester.RoomElements = new List<RoomElement>();
            ViewpointsAnimator.LoadViewpoints(viewpoints.ToArray());
            // Allows 4000 ms per transition: 5 viewpoints give 4 × 4000 = 16000 ms, and a single
            // viewpoint still gets Max(1, 0) × 4000 = 4000 ms.
            ViewpointsAnimator.ViewpointsSequenceDuration = Math.Max(1, viewpoints.Count - 1) * 4000;
            Get.UIManager.StandardToolBar3D.UpdateAnimateButton(true);
            // Secondary mode shows the first viewpoint directly, advances the animator by one and
            // lets the timer pace later steps.
            if (activeController == ViewMode2.Secondary)
            {
                ViewpointIndex = 0;
                viewpointsAnimator_ShowFirstVP(viewpoints[0]);
                ViewpointsAnimator.SetNextViewpoint();
                // Step intervals shorter than 500 ms are raised to 500; a StopDuration of 200
                // gives 500.
                timer.Interval = Math.Max(500, StopDuration);
                timer.Start();
            }
            else
            {
                ViewpointsAnimator.BeginAnimationForVideoPreview();
            }
        }

        public void Pause()
        {
            if (isPaused)
            {
                isPaused = false;
                if (activeController == ViewMode2.Secondary)
                    timer.Start();
                else
                    ViewpointsAnimator.ResumeAnimation();
            }
            else if (IsAnimating)
            {
                // Pausing needs a running animation; otherwise the call changes nothing. It stops
                // the timer and the animator whatever the mode.
                isPaused = true;
                timer.Stop();
                ViewpointsAnimator.PauseAnimation();
            }
        }

        public void MoveCamera(Viewpoint from, Viewpoint to)
        {
            // Replaces the loaded sequence with just these two viewpoints: a 1.5 s transition,
            // with no stop and no loop.
            ViewpointsAnimator.LoadViewpoints(new[] { from, to });
            ViewpointsAnimator.ViewpointsSequenceDuration = 1500;
            ViewpointsAnimator.ViewpointStopDuration = 0;
            ViewpointsAnimator.Loop = false;
            ViewpointsAnimator.BeginAnimationForVideoPreview();
        }

        public void FaceElement(RoomElement element)
        {
            var box = element?.GetBoundingBox();
            // Does nothing for a null element, an empty bounding box or a missing scene camera.
            if (box == null || box.IsEmpty || Get.Camera == null)
                return;
            // Works on a clone, so the live camera is changed only by the animation from the
            // current viewpoint to this target.
            Camera camera = Get.Camera.Clone();
            Point3D center = new Point3D((box.MinX + box.MaxX) / 2, (box.MinY + box.MaxY) / 2, (box.MinZ + box.MaxZ) / 2);
            // The camera keeps its location and turns only to face the box centre.
            camera.LookAt(center - camera.Location);
            var target = new Viewpoint("Element");
            target.Assign(camera);
            MoveCamera(ViewpointsUtil.GetCurrentViewpoint(), target);
        }

        public void Finish()
        {
            ViewpointsAnimator.EndAnimation();
        }

        private void viewpointsAnimator_ShowFirstVP(Viewpoint viewpoint)
        {
            SetItemsVisibility(viewpoint.GetInvisibleObjects(Get.CurRoom), false);
        }

        private void viewpointsAnimator_BeforeReachingVP(Viewpoint from, Viewpoint to)
        {
            // Hides the target's invisible objects before the camera arrives there.
            SetItemsVisibility(to.GetInvisibleObjects(Get.CurRoom), false);
        }

        private void viewpointsAnimator_AfterReachingVP(Viewpoint from, Viewpoint to)
        {
            // Shows again the objects that the viewpoint just left had hidden.
            SetItemsVisibility(from.GetInvisibleObjects(Get.CurRoom), true);
        }

        private void viewpointsAnimator_AnimationBreak(object sender, EventArgs e)
        {
            Viewpoint current = ViewpointsAnimator.CurrentViewpoint;
            if (current != null)
                SetItemsVisibility(current.GetInvisibleObjects(Get.CurRoom), true);
            // Clearing the flag makes the next Play start a fresh sequence instead of resuming.
            isPaused = false;
            viewpointsAnimator_AnimationEnded(sender, e);
        }
    }
}
