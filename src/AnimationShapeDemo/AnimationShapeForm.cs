/*
 * Shows a 2D plot of the current level: the first room's outline, an enlarged ellipse around the
 * level bounds, markers for generated viewpoints and any points the user clicks. LoadLevelGeometry
 * fills the shared path and point fields from the current level, and RefreshView redraws the plot
 * from those fields, so geometry must be loaded before a redraw can show it. The bottom buttons
 * toggle the grid, fit the view and redraw; the Points button starts recording mouse clicks as
 * markers.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Framework.UI;
using CameraAnimations;

namespace AnimationShapeDemo
{
    public class AnimationShapeForm : Form
    {
        /// <summary>
        /// Room outline and enclosing ellipse, replaced by LoadLevelGeometry and drawn as paths by
        /// RefreshView.
        /// </summary>
        private GeneralPath m_roomPath = new GeneralPath();
        private GeneralPath m_ellipsePath = new GeneralPath();
        /// <summary>
        /// Positions of the viewpoints built for the level, drawn as markers.
        /// </summary>
        private List<Point2D> m_viewpointPoints = new List<Point2D>();
        private List<Line2D> m_lines = new List<Line2D>();
        /// <summary>
        /// Plot-space positions of clicks recorded once Points mode is on.
        /// </summary>
        private List<Point2D> m_clickedPoints = new List<Point2D>();
        private PlotView m_view;

        private System.ComponentModel.IContainer components;
        private Button m_buttonGrid;
        private Button m_buttonFitToAll;
        private Button m_buttonDraw;
        private ComboBox m_comboBoxInterpolation;
        private Button m_buttonPoints;

        public AnimationShapeForm()
        {
            // The plot is added before InitializeComponent adds the buttons, so it sits first in
            // the z-order and covers them until each is brought to front below.
            m_view = new PlotView { Dock = DockStyle.Fill };
            this.Controls.Add(m_view);

            InitializeComponent();
            m_buttonGrid.BringToFront();
            m_buttonFitToAll.BringToFront();
            m_buttonDraw.BringToFront();
            m_comboBoxInterpolation.BringToFront();
            m_buttonPoints.BringToFront();

            // Each entry pairs a display label with its mode; index 0 selects None.
            m_comboBoxInterpolation.Items.Add(new KeyValuePair<string, InterpolationMode>("None", InterpolationMode.None));
            m_comboBoxInterpolation.Items.Add(new KeyValuePair<string, InterpolationMode>("Linear", InterpolationMode.Linear));
            m_comboBoxInterpolation.Items.Add(new KeyValuePair<string, InterpolationMode>("Bezier", InterpolationMode.Bezier));
            m_comboBoxInterpolation.Items.Add(new KeyValuePair<string, InterpolationMode>("CatmullRom", InterpolationMode.CatmullRom));
            m_comboBoxInterpolation.SelectedIndex = 0;
        }

        public void SetScale(double scale) { m_view.IfcScale = scale; }

        /// <summary>
        /// Reads the current level's bounds, first room outline and viewpoints into the fields; any
        /// exception is reported, and fields not yet reached keep their earlier values.
        /// </summary>
        public void LoadLevelGeometry()
        {
            try
            {
                var levelBounds = ViewpointFactory.GetLevelBounds(Priteza.Framework.Get.CurLevel);

                m_roomPath = Priteza.Framework.Get.CurLevel.Rooms[0].GetShape().ToGeneralPath();

                // The ellipse box is the bounds grown by their own size on each side: with MinX 0,
                // MaxX 10 and SizeX 10 it spans x from -10 to 20.
                var p1 = new Point2D(levelBounds.MinX - levelBounds.SizeX, levelBounds.MinY - levelBounds.SizeY);
                var p2 = new Point2D(levelBounds.MaxX + levelBounds.SizeX, levelBounds.MaxY + levelBounds.SizeY);
                Area ellipse = new Area(new Ellipse2D(p1, p2)); ellipse.GetPathIterator(null);
                m_ellipsePath = ellipse.ToGeneralPath();
                var viewpoints = ViewpointFactory.CreateViewpointsTight(levelBounds, 1);
                // Cleared only after the viewpoints are built, so a failure in
                // CreateViewpointsTight keeps the old markers.
                m_viewpointPoints.Clear();
                foreach (var viewpoint in viewpoints)
                {
                    m_viewpointPoints.Add(new Point2D(viewpoint.X, viewpoint.Y));
                }
            }
            catch (Exception ex)
            {
                Priteza.Framework.Diagnostics.ErrorManager.Report("AnimationShapeForm::LoadLevelGeometry", "", ex, "", true);
            }
        }

        /// <summary>
        /// ClearData drops all earlier content, so everything shown must be re-added here on each
        /// call.
        /// </summary>
        public void RefreshView()
        {
            m_view.ClearData();
            m_view.AddLines(m_lines);
            m_view.AddMarkers(m_viewpointPoints);
            DrawBoundaryEllipse();
            m_view.AddPaths(new GeneralPath[] { m_roomPath, m_ellipsePath });
            m_view.HardInvalidate();
        }

        /// <summary>
        /// Recomputes the same enlarged ellipse as LoadLevelGeometry and adds it segment by segment
        /// as interpolated curves.
        /// </summary>
        private void DrawBoundaryEllipse()
        {
            var levelBounds = ViewpointFactory.GetLevelBounds(Priteza.Framework.Get.CurLevel);

            var p1 = new Point2D(levelBounds.MinX - levelBounds.SizeX, levelBounds.MinY - levelBounds.SizeY);
            var p2 = new Point2D(levelBounds.MaxX + levelBounds.SizeX, levelBounds.MaxY + levelBounds.SizeY);
            Area ellipse = new Area(new Ellipse2D(p1, p2));
            var path = ellipse.ToGeneralPath();
            var p = path.GetPathIterator(null);

            // (x0, y0) is the pen position: each drawn segment starts there and moves it to the
            // segment's end. data holds up to three coordinate pairs, as a cubic segment needs.
            double x0 = 0, y0 = 0;
            double[] data = new double[6];
            while (!p.IsDone())
            {
                var type = p.CurrentSegment(data);
                switch (type)
                {
                    case PathIteratorSeg.Move:
                        x0 = data[0];
                        y0 = data[1];
                        break;
                    case PathIteratorSeg.Line:
                        var lineP = new List<Point2D>() { new Point2D(x0, y0), new Point2D(data[0], data[1]) };
                        m_view.AddInterpolatedCurve(InterpolationMode.Linear, lineP);
                        x0 = data[0];
                        y0 = data[1];
                        break;
                    case PathIteratorSeg.Quad:
                        // A quadratic segment gives start, control and end points, drawn as a
                        // three-point Bezier.
                        var quadP = new List<Point2D>() { new Point2D(x0, y0), new Point2D(Convert.ToSingle(data[0]), Convert.ToSingle(data[1])),
                            new Point2D(Convert.ToSingle(data[2]), Convert.ToSingle(data[3]))};
                        m_view.AddInterpolatedCurve(InterpolationMode.Bezier, quadP);
                        x0 = data[2];
                        y0 = data[3];
                        break;
                    case PathIteratorSeg.Cubic:
                        var cubicP = new List<Point2D>() { new Point2D(x0, y0), new Point2D(Convert.ToSingle(data[0]), Convert.ToSingle(data[1])),
                            new Point2D(Convert.ToSingle(data[2]), Convert.ToSingle(data[3])), new Point2D(Convert.ToSingle(data[4]), Convert.ToSingle(data[5]))};
                        m_view.AddInterpolatedCurve(InterpolationMode.Bezier, cubicP);
                        x0 = data[4];
                        y0 = data[5];
                        break;
                    // Close draws no segment back to the subpath's start.
                    case PathIteratorSeg.Close:
                        break;
                    default:
                        break;
                }
                p.Next();
            }
        }

        private void OnGridClick(object sender, EventArgs e)
        {
            m_view.EnableDrawGrid = !m_view.EnableDrawGrid;
            m_view.HardInvalidate();
        }

        private void OnFitToAllClick(object sender, EventArgs e)
        {
            m_view.FitToAll();
            m_view.HardInvalidate();
        }

        private void OnDrawClick(object sender, EventArgs e)
        {
            RefreshView();
            m_view.HardInvalidate();
        }

        private void OnPointsClick(object sender, EventArgs e)
        {
            m_buttonPoints.BackColor = Color.DarkRed;

            // Removing before adding keeps a single subscription, so repeated clicks on Points
            // don't record each click twice.
            m_view.MouseDown -= new MouseEventHandler(OnViewMouseDown);
            m_view.MouseDown += new MouseEventHandler(OnViewMouseDown);
        }

        private void OnViewMouseDown(object sender, MouseEventArgs e)
        {
            // Uses the live cursor position, converted to client and then plot coordinates, rather
            // than e.Location.
            System.Drawing.Point ptScreenCursor = m_view.PointToClient(Control.MousePosition);
            var p0 = m_view.GraphObject.TransformCursorPosition(ptScreenCursor.X, ptScreenCursor.Y);

            m_view.AddMarker(p0);

            m_clickedPoints.Add(p0);

            m_view.HardInvalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer components container only on explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Buttons are anchored bottom-left so they follow the bottom edge on resize; the Points
        /// button keeps default top-left anchoring.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_buttonGrid = new Button();
            this.m_buttonFitToAll = new Button();
            this.m_buttonDraw = new Button();
            this.m_comboBoxInterpolation = new ComboBox();
            this.m_buttonPoints = new Button();
            this.SuspendLayout();
            // 
            // m_buttonGrid
            // 
            this.m_buttonGrid.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonGrid.Location = new System.Drawing.Point(25, 588);
            this.m_buttonGrid.Margin = new Padding(2, 1, 2, 1);
            this.m_buttonGrid.Name = "m_buttonGrid";
            this.m_buttonGrid.Size = new Size(83, 36);
            this.m_buttonGrid.TabIndex = 0;
            this.m_buttonGrid.Text = "Grid";
            this.m_buttonGrid.UseVisualStyleBackColor = true;
            this.m_buttonGrid.Click += new EventHandler(this.OnGridClick);
            // 
            // m_buttonFitToAll
            // 
            this.m_buttonFitToAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonFitToAll.Location = new System.Drawing.Point(119, 588);
            this.m_buttonFitToAll.Margin = new Padding(2, 1, 2, 1);
            this.m_buttonFitToAll.Name = "m_buttonFitToAll";
            this.m_buttonFitToAll.Size = new Size(88, 36);
            this.m_buttonFitToAll.TabIndex = 1;
            this.m_buttonFitToAll.Text = "Fit To All";
            this.m_buttonFitToAll.UseVisualStyleBackColor = true;
            this.m_buttonFitToAll.Click += new EventHandler(this.OnFitToAllClick);
            // 
            // m_buttonDraw
            // 
            this.m_buttonDraw.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_buttonDraw.Location = new System.Drawing.Point(221, 588);
            this.m_buttonDraw.Margin = new Padding(2, 1, 2, 1);
            this.m_buttonDraw.Name = "m_buttonDraw";
            this.m_buttonDraw.Size = new Size(88, 36);
            this.m_buttonDraw.TabIndex = 2;
            this.m_buttonDraw.Text = "Draw";
            this.m_buttonDraw.UseVisualStyleBackColor = true;
            this.m_buttonDraw.Click += new EventHandler(this.OnDrawClick);
            // 
            // m_comboBoxInterpolation
            // 
            this.m_comboBoxInterpolation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_comboBoxInterpolation.FormattingEnabled = true;
            this.m_comboBoxInterpolation.Location = new System.Drawing.Point(315, 595);
            this.m_comboBoxInterpolation.Name = "m_comboBoxInterpolation";
            this.m_comboBoxInterpolation.Size = new Size(141, 24);
            this.m_comboBoxInterpolation.TabIndex = 3;
            // 
            // m_buttonPoints
            // 
            this.m_buttonPoints.Cursor = Cursors.Default;
            this.m_buttonPoints.ForeColor = SystemColors.ControlText;
            this.m_buttonPoints.Location = new System.Drawing.Point(12, 114);
            this.m_buttonPoints.Name = "m_buttonPoints";
            this.m_buttonPoints.Size = new Size(60, 51);
            this.m_buttonPoints.TabIndex = 4;
            this.m_buttonPoints.Text = "Points";
            this.m_buttonPoints.UseVisualStyleBackColor = true;
            this.m_buttonPoints.Click += new EventHandler(this.OnPointsClick);
            // 
            // AnimationShapeForm
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1166, 631);
            this.Controls.Add(this.m_buttonPoints);
            this.Controls.Add(this.m_comboBoxInterpolation);
            this.Controls.Add(this.m_buttonDraw);
            this.Controls.Add(this.m_buttonFitToAll);
            this.Controls.Add(this.m_buttonGrid);
            this.Margin = new Padding(2, 1, 2, 1);
            this.Name = "AnimationShapeForm";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }
    }
}
