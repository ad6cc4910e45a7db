using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Animation;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.ImageFilter;
using Priteza.View3D;

namespace App.RoomEditor
{
    public class AdvancedTabPage : UserControl
    {
        private readonly FlowLayoutPanel m_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly CheckBox m_checkBoxLoop = new CheckBox { Name = "m_checkBoxLoop", Text = "Loop", AutoSize = true };
        private readonly CheckBox m_checkBoxRandom = new CheckBox { Name = "m_checkBoxRandom", Text = "Random order", AutoSize = true };
        private readonly CheckBox m_checkBoxJump = new CheckBox { Name = "m_checkBoxJump", Text = "Jump between viewpoints", AutoSize = true };
        /// <summary>
        /// The pause at each viewpoint is in whole seconds, from 0 to 60 with a default of 2; it is
        /// converted to milliseconds when the tour starts.
        /// </summary>
        private readonly NumericUpDown m_numericStop = new NumericUpDown { Name = "m_numericStop", Minimum = 0, Maximum = 60, Value = 2, Width = 60 };
        private ViewpointAnimator m_animator;
        private ViewpointAnimationController m_tour;

        public AdvancedTabPage()
        {
            Name = "AdvancedTabPage";
            Controls.Add(m_panel);
            m_panel.Controls.Add(new Label { Text = "Pictures and films", AutoSize = true });
            AddButton("Save picture...", (sender, e) => SavePictureWithDialog());
            AddButton("Save picture", (sender, e) => SavePicture());
            // These operations are looked up by their signature string, so each string must match
            // the registered signature exactly.
            AddButton("Save video...", (sender, e) => Get.OperationManager.Execute("View3D.Controls::void SaveVideo()", this));
            AddButton("Take Ultra Frame...", (sender, e) => Get.OperationManager.Execute("View3D::void TakeUltraFrame()"));
            AddButton("Export viewer file...", (sender, e) => Get.OperationManager.Execute("void ExportViewerFile()"));
            m_panel.Controls.Add(new Label { Text = "Animation", AutoSize = true });
            AddButton("Fly around the room", (sender, e) => FlyAroundRoom());
            AddButton("Open / close objects", (sender, e) => AnimateAllElements());
            AddButton("Viewpoint tour: play", (sender, e) => ToggleViewpointTour());
            // Tour is created on first use, so these buttons work even before the tour has been
            // played.
            AddButton("Pause / resume", (sender, e) => Tour.Pause());
            AddButton("Previous viewpoint", (sender, e) => Tour.SetPreviousViewpoint());
            AddButton("Next viewpoint", (sender, e) => Tour.SetNextViewpoint());
            AddButton("Stop", StopAnimator);
            m_panel.Controls.Add(m_checkBoxLoop);
            m_panel.Controls.Add(m_checkBoxRandom);
            m_panel.Controls.Add(m_checkBoxJump);
            m_panel.Controls.Add(new Label { Text = "Stop at each viewpoint (s)", AutoSize = true });
            m_panel.Controls.Add(m_numericStop);
        }

        private void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text, Width = 240, Height = 26 };
            button.Click += click;
            m_panel.Controls.Add(button);
        }

        /// <summary>
        /// Both the animator and the tour are bound to the main view that exists at their first
        /// access.
        /// </summary>
        private ViewpointAnimator Animator
        {
            get { return m_animator ?? (m_animator = new ViewpointAnimator(View3DResources.MainView, null)); }
        }

        public ViewpointAnimationController Tour
        {
            get { return m_tour ?? (m_tour = new ViewpointAnimationController(View3DResources.MainView)); }
        }

        public void MoveCameraToViewpoint(Viewpoint from, Viewpoint to)
        {
            Animator.MoveCamera(from, to);
        }

        public void StopAnimator(object sender, EventArgs e)
        {
            // Null-conditional calls avoid creating an animator or tour only to stop it.
            m_tour?.Stop();
            m_animator?.Stop();
        }

        public void ToggleViewpointTour()
        {
            // The play button toggles: pressing it while the tour is running stops the tour.
            if (Tour.IsAnimating)
            {
                Tour.Stop();
                return;
            }
            // The room and element animation is stopped first, so only the tour moves the camera.
            m_animator?.Stop();
            Tour.Loop = m_checkBoxLoop.Checked;
            Tour.RandomOrder = m_checkBoxRandom.Checked;
            // For example, 2 seconds becomes 2000 ms.
            Tour.StopDuration = (int)m_numericStop.Value * 1000;
            Tour.ActiveController = m_checkBoxJump.Checked ? ViewMode2.Secondary : ViewMode2.Primary;
            Tour.Play();
        }

        public void FlyAroundRoom()
        {
            // The state is read before stopping. A click stops a running fly-around, when the
            // toolbar button is checked, and starts one otherwise.
            bool flying = m_animator != null && m_animator.IsAnimating && Get.UIManager.StandardToolBar3D.IsFlyAroundRoomButtonChecked;
            StopAnimator(this, EventArgs.Empty);
            if (!flying)
            {
                Animator.IsLooping = m_checkBoxLoop.Checked;
                Animator.FlyAroundRoom();
            }
        }

        public void AnimateElement(RoomElement element)
        {
            Animator.AnimateElement(element);
        }

        public void AnimateAllElements()
        {
            Animator.AnimateAllElements();
        }

        private static string PicturesFolder
        {
            get { return Get.PritezaSettings.UseCustomOutputPictureFolder ? Get.PritezaSettings.CustomOutputPictureFolder : DocumentUtils.PicturesFolder(Get.Document); }
        }

        public void SavePictureWithDialog()
        {
            var dialog = View3DResources.SavePicturesDialog;
            dialog.CurrentProjectPicturesDir = PicturesFolder;
            dialog.ShowDialog(FindForm());
        }

        public void SavePicture()
        {
            PickableView view = View3DResources.MainView;
            if (view == null || Get.Document == null)
                return;
            Size size = Get.PritezaSettings.CurrentUserSettings.GlobalPictureSize;
            string folder = PicturesFolder;
            Directory.CreateDirectory(folder);
            string name = DocumentUtils.ProjectName(Get.Document);
            string file;
            int number = 1;
            // The first unused name is chosen: "Name-01.jpg", then "Name-02.jpg", and so on. From
            // 100 onward the number has three digits.
            do
            {
                file = Path.Combine(folder, string.Format("{0}-{1:00}.jpg", name, number++));
            }
            while (File.Exists(file));
            // If no bitmap is returned, nothing is saved or shown, and the chosen name stays
            // unused.
            using (Bitmap bitmap = view.Adapter.GetBitmap(size.Width, size.Height))
            {
                if (bitmap == null)
                    return;
                ModuleProperties properties = ModuleProperties.Instance;
                // The shared watermarker gets every setting again before each use, so values left
                // from another caller do not apply here.
                if (properties.AddWatermark)
                {
                    Watermarker watermarker = Watermarker.Instance;
                    watermarker.WatermarkFilename = properties.WatermarkFilename;
                    watermarker.Position = properties.WatermarkPosition;
                    watermarker.OffsetX = properties.WatermarkOffsetX;
                    watermarker.OffsetY = properties.WatermarkOffsetY;
                    watermarker.Transparency = properties.WatermarkTransparency;
                    watermarker.ScaleRatio = properties.WatermarkScale;
                    watermarker.Apply(bitmap);
                }
                bitmap.Save(file, ImageFormat.Jpeg);
            }
            Get.OperationManager.Execute("void PritezaControls::ShowCurrentProjectMedia(string, Form)", file, FindForm());
        }
    }
}
