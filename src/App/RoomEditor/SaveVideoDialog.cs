/*
 * Makes a fly-through movie of the current level's viewpoints with MovieGenerator. Preview renders
 * a reduced-size animation into m_panelView, showing each frame as its background image; a second
 * click stops it. OK stops any preview and writes the full-size movie to the project's video
 * folder. The dialog closes only when saving finished without cancellation. Both paths share the
 * viewpoint list and timing, and m_running marks a save in progress for validation and closing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Movies;
using FFMPEG_Wrapper;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Document;
using Priteza.Framework.UI;
using Priteza.Framework.Util.ViewPoint;
using Priteza3D.Exporter;

namespace App.RoomEditor
{
    public class SaveVideoDialog : StandardDialog
    {
        /// <summary>
        /// The frame-size combo box lists these sizes in the same order, so its SelectedIndex
        /// indexes straight into this array; index 1, 1280 x 720, is the default.
        /// </summary>
        private static readonly Size[] FrameSizes = { new Size(640, 480), new Size(1280, 720), new Size(1920, 1080) };

        private readonly ComboBox m_comboBoxCodec = new ComboBox { Name = "m_comboBoxCodec", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly ComboBox m_comboBoxSize = new ComboBox { Name = "m_comboBoxSize", DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private readonly NumericUpDown m_numericFrameRate = new NumericUpDown { Name = "m_numericFrameRate", Minimum = 5, Maximum = 60, Value = 25 };
        private readonly NumericUpDown m_numericFlight = new NumericUpDown { Name = "m_numericFlight", Minimum = 1, Maximum = 120, Value = 4 };
        private readonly NumericUpDown m_numericStop = new NumericUpDown { Name = "m_numericStop", Minimum = 0, Maximum = 60, Value = 1 };
        private readonly TextBox m_textBoxFileName = new TextBox { Name = "m_textBoxFileName", Width = 200 };
        private readonly ParentPanel m_panelView = new ParentPanel { Name = "m_panelView", Dock = DockStyle.Fill, BackgroundImageLayout = ImageLayout.Zoom };
        private readonly Button m_buttonPreview = new Button { Name = "m_buttonPreview", Text = "Preview", Width = 200 };
        /// <summary>
        /// True only while SaveMovie is running; the finally block resets it even when SaveMovie
        /// throws.
        /// </summary>
        private bool m_running;

        public SaveVideoDialog()
        {
            Text = "Save video";
            ClientSize = new Size(640, 480);
            FormBorderStyle = FormBorderStyle.Sizable;
            m_comboBoxCodec.Items.AddRange(Enum.GetValues(typeof(VideoCodec)).Cast<object>().ToArray());
            m_comboBoxCodec.SelectedItem = VideoCodec.H264;
            m_comboBoxSize.Items.AddRange(FrameSizes.Select(s => (object)(s.Width + " x " + s.Height)).ToArray());
            m_comboBoxSize.SelectedIndex = 1;
            var options = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 220, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            options.Controls.AddRange(new Control[]
            {
                new Label { Text = "Codec", AutoSize = true }, m_comboBoxCodec, new Label { Text = "Frame size", AutoSize = true }, m_comboBoxSize,
                new Label { Text = "Frames per second", AutoSize = true }, m_numericFrameRate, new Label { Text = "Flight to a viewpoint (s)", AutoSize = true },
                m_numericFlight, new Label { Text = "Stop at a viewpoint (s)", AutoSize = true }, m_numericStop, new Label { Text = "File name", AutoSize = true },
                m_textBoxFileName, m_buttonPreview
            });
            Controls.Add(m_panelView);
            Controls.Add(options);
            m_panelView.BringToFront();
            // Cancel sets the panel's cancel flag as well as stopping generation; OkButton_Click
            // checks that flag after SaveMovie returns.
            m_buttonCancel.Click += (sender, e) =>
            {
                m_panelView.imageGenerationIsCanceled = true;
                MovieGenerator.StopMovie();
            };
            m_buttonPreview.Click += (sender, e) => Preview();
        }

        public string CurrentProjectMovieDir { get; set; }

        protected override void InitForm()
        {
            m_textBoxFileName.Text = Get.Document == null ? "Movie" : DocumentUtils.ProjectName(Get.Document);
        }

        protected override string CheckValidInputData()
        {
            if (m_running)
                return "The movie is being made.";
            // Both a current level and at least one usable viewpoint are needed to build a flight.
            if (Get.CurLevel == null || Viewpoints().Length == 0)
                return "The project has no viewpoints to fly through.";
            return string.IsNullOrWhiteSpace(m_textBoxFileName.Text) || m_textBoxFileName.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 ? "Enter a valid file name." : null;
        }

        /// <summary>
        /// Uses enabled, non-empty viewpoints. If more than one is checked, whether through
        /// IsChecked or by being named in CheckedViewpoints, only the checked ones are used;
        /// otherwise all are used. For example, five enabled viewpoints with one checked gives all
        /// five.
        /// </summary>
        private static Viewpoint[] Viewpoints()
        {
            var all = Get.Document?.Viewpoints.Where(v => !(v is EmptyViewpoint) && ViewpointsUtil.IsViewpointEnabled(v)).ToArray() ?? new Viewpoint[0];
            var checkedOnes = all.Where(v => v.IsChecked || Get.Document.CheckedViewpoints.Contains(v.InnerName)).ToArray();
            return checkedOnes.Length > 1 ? checkedOnes : all;
        }

        private void Preview()
        {
            // A click while an animation runs stops it instead of starting another.
            if (MovieGenerator.IsAnimationRunning)
            {
                MovieGenerator.StopMovie();
                return;
            }
            string error = CheckValidInputData();
            if (!string.IsNullOrEmpty(error))
            {
                ShowInputError(error);
                return;
            }
            Size size = FrameSizes[m_comboBoxSize.SelectedIndex];
            // The preview never scales up: a 400 x 300 panel with 1280 x 720 gives min(0.3125,
            // 0.417) = 0.3125, so frames are 400 x 225; each side is at least 16 pixels.
            double scale = Math.Min(1, Math.Min(m_panelView.Width / (double)size.Width, m_panelView.Height / (double)size.Height));
            Viewpoint[] viewpoints = Viewpoints();
            m_panelView.imageGenerationIsCanceled = false;
            // Total flight time is the per-viewpoint flight seconds times the number of legs: 4 s
            // with 3 viewpoints gives 4 * 1000 * 2 = 8000 ms, and a single viewpoint still counts
            // as one leg.
            MovieGenerator.SaveMoviePreview(Math.Max(16, (int)(size.Width * scale)), Math.Max(16, (int)(size.Height * scale)), (int)m_numericFrameRate.Value,
                Get.CurLevel, viewpoints, (int)m_numericFlight.Value * 1000 * Math.Max(1, viewpoints.Length - 1), (int)m_numericStop.Value * 1000, m_panelView,
                (sender, e) => ShowFrame(new Bitmap(e.LastFrame)), null, new ViewProperties(), false, OffscreenFrameRefiningMode.Antialiased, new MovieWriter());
        }

        /// <summary>
        /// The previous frame is disposed only after the new one is assigned, so the panel never
        /// paints a disposed image.
        /// </summary>
        private void ShowFrame(Image frame)
        {
            Image old = m_panelView.BackgroundImage;
            m_panelView.BackgroundImage = frame;
            old?.Dispose();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing stops a running preview, but not while a save is in progress.
            if (!m_running)
                MovieGenerator.StopMovie();
            base.OnFormClosing(e);
        }

        protected override void OkButton_Click(object sender, EventArgs e)
        {
            MovieGenerator.StopMovie();
            // CurrentProjectMovieDir overrides the document's video folder when it is set.
            string folder = string.IsNullOrEmpty(CurrentProjectMovieDir) ? DocumentUtils.VideoFolder(Get.Document) : CurrentProjectMovieDir;
            Directory.CreateDirectory(folder);
            var codec = (VideoCodec)m_comboBoxCodec.SelectedItem;
            // MSR_Lossless output gets an ".avi" extension and every other codec ".mp4".
            string file = Path.Combine(folder, m_textBoxFileName.Text + (codec == VideoCodec.MSR_Lossless ? ".avi" : ".mp4"));
            Size size = FrameSizes[m_comboBoxSize.SelectedIndex];
            Viewpoint[] viewpoints = Viewpoints();
            m_running = true;
            m_panelView.imageGenerationIsCanceled = false;
            bool done;
            try
            {
                done = MovieGenerator.SaveMovie(file, size.Width, size.Height, (int)m_numericFrameRate.Value, codec, 8000000, Get.CurLevel, viewpoints,
                    (int)m_numericFlight.Value * 1000 * Math.Max(1, viewpoints.Length - 1), (int)m_numericStop.Value * 1000, m_panelView, null, null,
                    new ViewProperties(), false, OffscreenFrameRefiningMode.Antialiased, new MovieWriter());
            }
            finally
            {
                m_running = false;
            }
            // If saving failed or was cancelled, the dialog stays open so the user can change
            // settings and try again.
            if (done && !m_panelView.imageGenerationIsCanceled)
            {
                PritezaMessageBox.Show(this, "The movie was saved as " + file, PritezaMessageBoxTypes.Information);
                base.OkButton_Click(sender, e);
            }
        }
    }
}
