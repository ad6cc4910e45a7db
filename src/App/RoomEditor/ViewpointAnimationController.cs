/*
 * Plays a sequence of saved viewpoints in the 3D view. Stepping, looping, random order and stop
 * duration are all delegated to a ViewpointsAnimator, and its ViewpointReached and AnimationEnded
 * notifications are passed on as this controller's own events. A System.Timers.Timer fires on a
 * pool thread, and its handler marshals SetNextViewpoint onto the captured SynchronizationContext.
 * Stop clears the hit tester's room elements, breaks the animation, resets the toolbar's animate
 * buttons and halts the timer. Detach unsubscribes the animator handlers and clears MainView.
 */
using Priteza.Datamodel.AddIns;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom3D;
using Priteza.Wrapper3D.ViewpointsAnimation;
using Priteza3D.Exporter;
using Priteza3D.View.Instruments;
using Priteza3D.ViewV2.Dialogs;
using Priteza3D.ViewV2.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Timers;
using Priteza.Wrapper3D.Extensions;
using Animation;

namespace App.RoomEditor
{
    public partial class ViewpointAnimationController : IAnimationView, IViewpointsAnimatorDrawController
    {
        private PickableView mainView;

        public PickableView MainView
        {
            get { return mainView; }
            private set { mainView = value; }
        }

        public ViewAdapter Adapter
        {
            // Reads through MainView, so after Detach sets MainView to null this getter throws a
            // NullReferenceException.
            get { return this.MainView.Adapter; }
        }

        public void OnRoomElementChanged(RoomElement roomElement)
        {

            // Any room element change leads to Play, whichever element changed.
            Play()
            ;
        }

        #region VP animation

        public delegate void ViewpointReachedHandler(Viewpoint viewpoint);
        public event ViewpointReachedHandler PriteZaViewpointReached;
        /// <summary>
        /// Forwards the animator's notification; the null check means nothing happens when no one
        /// has subscribed.
        /// </summary>
        private void viewpointsAnimator_ViewpointReached(Viewpoint viewpoint)
        {
            if (PriteZaViewpointReached != null)
            {
                PriteZaViewpointReached(viewpoint);
            }
        }

        public event EventHandler AnimationEnded;

        SynchronizationContext synchronizationContext;
        System.Timers.Timer timer;

        bool isPaused;

        private Viewpoint currentViewpoint;

        private ViewMode2 activeController;

        private readonly ViewpointCollection viewpoints;

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Send blocks the timer thread until SetNextViewpoint finishes on the context's
            // thread, so steps run one at a time there. synchronizationContext must be assigned
            // before the timer first elapses.
            synchronizationContext.Send(
                (object state) =>
                {
                    SetNextViewpoint();
                }

                , null);

        }
        public void SetNextViewpoint()
        {
            ViewpointsAnimator.SetNextViewpoint();
        }

        public void SetPreviousViewpoint()
        {
            ViewpointsAnimator.SetPreviousViewpoint();
        }

        public bool RandomOrder
        {
            get { return ViewpointsAnimator.ShowRandomViewpoint; }
            set { ViewpointsAnimator.ShowRandomViewpoint = value; }
        }

        public void GotoNextViewpoint()
        {
            ViewpointsAnimator.GotoNextViewpoint();
        }

        public void GotoPreviousViewpoint()
        {
            ViewpointsAnimator.GotoPrevViewpoint();
        }

        public bool Loop
        {
            get { return ViewpointsAnimator.Loop; }
            set { ViewpointsAnimator.Loop = value; }
        }

        public void Stop()
        {
            // Room elements on the shared hit tester are cleared before the animation is broken.
            PickableView.HitTester.RoomElements = null;

            ViewpointsAnimator.BreakAnimation();

            Priteza.Framework.Get.UIManager.StandardToolBar3D.UpdateAnimateButton(false)
            ;
            Priteza.Framework.Get.UIManager.StandardToolBar3D.UpdateFlyAroundRoomButton(false)
            ;

            // The null-conditional call tolerates Stop being called when no timer was ever
            // created.
            timer?.Stop();
        }

        private ViewpointsAnimator ViewpointsAnimator
        {
            get; set;
        }

        public bool IsRunning
        {
            get { return ViewpointsAnimator.IsAnimationStarted; }
        }

        public int ViewpointIndex
        {
            get; set;
        }

        public ViewMode2 ActiveController
        {
            get { return activeController; }
            set { activeController = value; }
        }

        public int StopDuration
        {
            get { return ViewpointsAnimator.ViewpointStopDuration; }
            set { ViewpointsAnimator.ViewpointStopDuration = value; }
        }

        void IViewpointsAnimatorDrawController.Draw()
        {
            // Pending updates are fired before the view is redrawn, so the frame reflects the
            // animator's latest camera state.
            Updator.FireUpdate();
            MainView.UpdateView(true)
            ;
        }

        public ViewpointCollection Viewpoints
        {
            get { return viewpoints; }
        }

        public Viewpoint StartViewpoint
        {
            get; set;
        }

        public Viewpoint EndViewpoint
        {
            get; set;
        }

        public bool IsPaused
        {
            get { return isPaused; }
        }

        /// <summary>
        /// Defined only as the negation of IsRunning, so it depends solely on whether the animator
        /// reports a started animation, not on isPaused.
        /// </summary>
        public bool IsStopped
        {
            get { return !IsRunning; }
        }

        static void viewpointsAnimator_ViewpointShowEnd(Viewpoint viewpoint)
        {

        }

        #region viewpoints visibility

        /// <summary>
        /// Ceilings are toggled for the current level rather than per item, so several LevelCeil
        /// entries repeat the same call. Walls change only when the user setting to hide walls
        /// during animation is on, and are otherwise left as they are. Any other RoomElement gets
        /// Visible set directly. A single FireUpdate runs after the whole list, including when the
        /// list is empty.
        /// </summary>
        private static void SetItemsVisibility(ArrayList l, bool visibility)
        {
            bool hideWalls = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.HideWallsDuringAnimation;
            foreach (var item in l)
            {
                if (item is LevelCeil)
                {
                    CeilingVisibility.SetVisibility(Priteza.Framework.Get.CurLevel, visibility);
                }
                else if (item is Wall)
                {
                    if (hideWalls)
                    {
                        Wall wall = (Wall)item;
                        WallVisibility.SetVisibility(wall, visibility, null, false, null);
                    }
                }
                else if (item is RoomElement)
                {
                    ((RoomElement)item).Visible = visibility;
                }
            }

            Updator.FireUpdate();
        }

        #endregion viewpoints visibility

        private void viewpointsAnimator_AnimationEnded(object sender, System.EventArgs e)
        {
            if (this.AnimationEnded != null)
            {
                this.AnimationEnded(sender, e);
            }
        }

        public void Detach()
        {
            // Removal with new delegate instances works because delegates compare equal by target
            // and method. Each line must mirror a subscription to the same handler.
            ViewpointsAnimator.ViewpointReached -= new Action<Viewpoint>(viewpointsAnimator_ViewpointReached);
            ViewpointsAnimator.ViewpointShowEnd -= new Action<Viewpoint>(viewpointsAnimator_ViewpointShowEnd);
            ViewpointsAnimator.BeforeReachingVP -= new Action<Viewpoint, Viewpoint>(viewpointsAnimator_BeforeReachingVP);
            ViewpointsAnimator.AfterReachingVP -= new Action<Viewpoint, Viewpoint>(viewpointsAnimator_AfterReachingVP);
            ViewpointsAnimator.ShowFirstVP -= new Action<Viewpoint>(viewpointsAnimator_ShowFirstVP);
            ViewpointsAnimator.AnimationBreak -= new EventHandler(viewpointsAnimator_AnimationBreak);

            // After this point, any member that reads MainView, such as Adapter or Draw, will
            // fail.
            MainView = null;
        }

        public void ApplyCurrentViewpoint()
        {
            // The camera is marked initialized before the viewpoint is applied to it. The camera
            // is then invalidated and an update is fired so the view shows the new position.
            Priteza.Framework.Get.Camera.Initialized = true;
            GetCurrentViewpoint().Apply(Priteza.Framework.Get.Camera);
            Updator.Invalidate(Priteza.Framework.Get.Camera);
            Updator.FireUpdate();
        }

        public void Reset()
        {

        }
        #endregion
    }
}
