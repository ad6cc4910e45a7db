/*
 * A double-buffered WinForms control that draws through a Graphic2D, turning world coordinates
 * into pixels with a scale and two offsets. The first successful paint fits the view to
 * MercenaryArea, and the mouse wheel zooms around the cursor. Each paint can draw a grid before
 * DrawFrontLayer. Subclasses supply the area, the grid spacings and the front layer by overriding
 * the virtual members.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Priteza.Geom2D;

namespace Priteza.Framework.UI
{
    public class ViewEx : UserControl
    {
        /// <summary>
        /// False until FitToAll succeeds. While it stays false, every paint retries the fit, for
        /// example while the client size is still zero.
        /// </summary>
        private bool fitted;

        public ViewEx()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            ResizeRedraw = true;
            GraphObject = new Graphic2D();
        }

        public Graphic2D GraphObject { get; set; }

        public virtual Rectangle2D MercenaryArea
        {
            get { return new Rectangle2D(0, 0, 100, 100); }
        }

        public virtual IList BestViewSizes
        {
            get { return null; }
        }

        public bool EnableDrawGrid { get; set; }

        public virtual void ClearData()
        {
        }

        public void HardInvalidate()
        {
            Invalidate();
            Update();
        }

        public void FitToAll()
        {
            Rectangle2D area = MercenaryArea;
            if (area == null || area.Width <= 0 || area.Height <= 0 || ClientSize.Width <= 0 || ClientSize.Height <= 0)
            {
                return;
            }
            // Picks the smaller pixels-per-unit ratio so the whole area fits. A 400x200 client and
            // a 100x100 area give scale 2, and the offsets then center the area in the wider
            // direction.
            GraphObject.Scale = Math.Min(ClientSize.Width / area.Width, ClientSize.Height / area.Height);
            GraphObject.OffsetX = ClientSize.Width / 2.0 - area.CenterX * GraphObject.Scale;
            GraphObject.OffsetY = ClientSize.Height / 2.0 + (area.MinY + area.Height / 2) * GraphObject.Scale;
            fitted = true;
        }

        protected virtual void DrawFrontLayer()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!fitted)
            {
                FitToAll();
            }
            // GraphObject gets this paint's Graphics only while painting. It is reset to null at
            // the end so no Graphics is kept past the paint.
            GraphObject.Graphics = e.Graphics;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            if (EnableDrawGrid)
            {
                DrawGrid();
            }
            DrawFrontLayer();
            GraphObject.Graphics = null;
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            Point2D at = GraphObject.TransformCursorPosition(e.X, e.Y);
            // Zooms by 1.25 for a forward wheel event and by 0.8 for a backward one; 1.25 × 0.8 =
            // 1, so one step in and one step out restore the scale.
            GraphObject.Scale *= e.Delta > 0 ? 1.25 : 0.8;
            // Recomputes the offsets so the world point that was under the cursor stays under it
            // after the zoom.
            GraphObject.OffsetX = e.X - at.X * GraphObject.Scale;
            GraphObject.OffsetY = e.Y + at.Y * GraphObject.Scale;
            Invalidate();
        }

        // Grid lines at the smallest spacing of BestViewSizes that is at least 20 pixels.
        private void DrawGrid()
        {
            double step = 0;
            // Without BestViewSizes, the decades 1 to 10000 are tried; if none reaches 20 pixels,
            // step stays at the last candidate. At scale 0.5, 1 gives 0.5 px, 10 gives 5 px and
            // 100 gives 50 px, so 100 is chosen.
            foreach (object size in BestViewSizes ?? new ArrayList { 1.0, 10.0, 100.0, 1000.0, 10000.0 })
            {
                step = Convert.ToDouble(size);
                if (step * GraphObject.Scale >= 20)
                {
                    break;
                }
            }
            // Skips the grid when even the chosen step is under 4 pixels. This also covers an
            // empty size list, which leaves step at 0.
            if (step * GraphObject.Scale < 4)
            {
                return;
            }
            // World corners of the client area: the bottom-left corner gives the minima and the
            // top-right corner the maxima. The loops start at the first multiple of step at or
            // above each minimum.
            Point2D min = GraphObject.TransformCursorPosition(0, ClientSize.Height), max = GraphObject.TransformCursorPosition(ClientSize.Width, 0);
            for (double x = Math.Ceiling(min.X / step) * step; x <= max.X; x += step)
            {
                GraphObject.DrawLine(Pens.Gainsboro, new Point2D(x, min.Y), new Point2D(x, max.Y));
            }
            for (double y = Math.Ceiling(min.Y / step) * step; y <= max.Y; y += step)
            {
                GraphObject.DrawLine(Pens.Gainsboro, new Point2D(min.X, y), new Point2D(max.X, y));
            }
        }
    }
}
