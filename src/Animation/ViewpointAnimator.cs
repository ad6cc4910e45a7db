using System;

using App.RoomEditor;
using AnimationShapeDemo;
using CameraAnimations;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;

namespace Animation
{
    /// <summary>
    /// Encapsulates the navigating in the scene using given PriteZa viewpoints.
    /// </summary>
    public partial class ViewpointAnimator : IAnimationView
    {
		#region member variables

        private CameraAnimation m_PathInterpolator;
        private PickableView m_animationData;
        private ViewpointCollection m_viewpoints;
        private bool m_animation;
        private bool m_isPaused;
        private bool m_enableAnimation;
        private bool m_enableFlyAround;
        private int m_currentFrame;
        private int m_lastFrame;

        private AnimationShapeForm m_pathDemo;

		#endregion

		#region public properties

        public PickableView AnimationData
        {
            get { return m_animationData; }
            private set { m_animationData = value; }
        }

        /// <summary>
        /// Gets a collection of objects that can be used to
        /// define an interesting view of the scene in PriteZa Viewer. 
        /// </summary>
        public ViewpointCollection Viewpoints
        {
            get { return m_viewpoints; }
            private set { m_viewpoints = value; }
        }

		/// <summary>
		/// Gets if animation is running.
		/// </summary>
        public bool IsAnimating
        {
            get { return m_animation; }
            private set { m_animation = value; }
		}

		/// <summary>
		/// Gets if the animation is paused.
		/// </summary>
		public bool IsPaused
		{
			get { return m_isPaused; }
			private set { m_isPaused = value; }
		}

        /// <summary>
        /// Gets or sets if the animation is enabled.
        /// </summary>
        public bool EnableAnimation
        {
            get { return m_enableAnimation; }
            set { m_enableAnimation = value; }
        }

        /// <summary>
        /// Gets or sets if flying around the room is enabled.
        /// </summary>
        public bool EnableFlyAround
        {
            get { return m_enableFlyAround; }
            set { m_enableFlyAround = value; }
        }

        public int CurrentFrame
        {
            get { return this.m_currentFrame; }
            set { this.m_currentFrame = value; }
        }

        public int LastFrame
        {
            get { return this.m_lastFrame; }
            set { this.m_lastFrame = value; }
        }

		/// <summary>
		/// Always true; this view never reports itself unsupported.
		/// </summary>
		public bool IsSupported {
			get { return true; }
		}

		#endregion

		#region Events

        public event EventHandler AnimationEnded;
        public event ViewpointAnimationController.ViewpointReachedHandler PriteZaViewpointReached;

		#endregion

		#region private methods

        private void OnAnimationEnded(object sender, EventArgs e)
        {
            // Stop runs before subscribers are notified, so handlers already see IsAnimating and
            // IsPaused false and the interpolator handler detached.
            this.Stop();
            // No subscribers leaves the event null, so the check avoids calling a null delegate.
            if (this.AnimationEnded != null)
            {
                this.AnimationEnded(this, e);
            }
        }

        public void Pause()
        {
            this.Play();
        }

        ///<summary>
        /// Stops the animation and resets its internal state.
        /// </summary>
        public void Stop()
        {
            // Detach before stopping the interpolator, so any AnimationEnded it raises while
            // stopping no longer reaches OnAnimationEnded, which would call Stop again.
            if (this.m_PathInterpolator != null)
                this.m_PathInterpolator.AnimationEnded -= new EventHandler(this.OnAnimationEnded);

            this.IsPaused = false;
            this.IsAnimating = false;
            this.m_PathInterpolator?.Stop();

            // HitTester is reached through the type, so this clears the room elements for every
            // PickableView, not just this animator's.
            PickableView.HitTester.RoomElements = null;
            // The null-conditional chain lets Stop run when no UI manager or 3D toolbar exists;
            // both toolbar buttons are reset to their off state.
            Priteza.Framework.Get.UIManager?.StandardToolBar3D?.UpdateAnimateButton(false);
            Priteza.Framework.Get.UIManager?.StandardToolBar3D?.UpdateFlyAroundRoomButton(false);
        }

        public void ApplyCurrentViewpoint()
        {
            // The camera is marked initialized before the viewpoint is applied to it. It is
            // invalidated before FireUpdate so the update includes the camera change.
            Get.Camera.Initialized = true;
            this.GetCurrentViewpoint().Apply(Get.Camera);

            Priteza.Datamodel.Document.Updator.Invalidate(Get.Camera);
            Priteza.Datamodel.Document.Updator.FireUpdate();
        }
		#endregion
    }
}
