/*
 * Collects lines, paths and circle markers, then draws them in DrawFrontLayer through a
 * GeometryRenderer that is stored as the base view's GraphObject. MercenaryArea reports the area
 * to show. It falls back to a 200×200 box around the origin until AddPaths sets a padded box that
 * fits the paths, and ResetArea brings the fallback back. Interpolated curves are not drawn as
 * lines; each is sampled into a row of small red markers. ClearData empties the three lists but
 * keeps the current area.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using CameraAnimations;

namespace AnimationShapeDemo
{
    /// <summary>
    /// View.
    /// </summary>
    public class PlotView : ViewEx
    {

        #region Fileds

        protected Rectangle2D bounds;

        #endregion

        public PlotView()
        {
            // Setting Plotter stores the renderer in base.GraphObject, and the getter casts it
            // back. Assigning any other GraphObject type makes the getter throw.
            Plotter = new GeometryRenderer();
            InitBestViewSizes();
        }

        #region Properties

        protected GeometryRenderer Plotter
        {
            get { return (GeometryRenderer)base.GraphObject; }
            set { base.GraphObject = value; }
        }

        #endregion

        #region View Methods


        public override Rectangle2D MercenaryArea
        {
            get
            {
                // The default is created lazily, so after ResetArea the next read rebuilds the box
                // from (-100, -100) to (100, 100).
                if (bounds == null)
                    bounds = new Rectangle2D(-100, -100, 200, 200);
                return bounds;
            }
        }

        public void ResetArea()
        {
            bounds = null;
        }

        #endregion

        protected virtual void UpdateLayout()
        {
        }

        public void SetBounds(Rectangle2D area)
        {

        }

        private List<Line2D> lines = new List<Line2D>();

        private GeneralPath currentPath;

        /// <summary>
        /// Assigning null is ignored, so once this property holds a path it cannot be cleared
        /// through the property.
        /// </summary>
        public GeneralPath CurrentPath
        {
            get { return currentPath; }
            set
            {
                if (value != null)
                    currentPath = value;
            }
        }

        public double IfcScale { get; set; }

        public void AddPaths(IEnumerable<GeneralPath> generalPaths)
        {
            // The box is padded by 10% of the average of its width and height. For example, a
            // 100×60 box passes (100 + 60) / 2 × 0.1 = 8 to Enlarge. The new box replaces the
            // current area, even when paths were added earlier.
            var bounds = Rectangle2D.FromPoints(generalPaths.SelectMany(p => p.GetBounds().GetBoundPoints()));
            bounds.Enlarge((bounds.Width + bounds.Height) / 2 * 0.1);

            this.bounds = bounds;
            this.Paths.AddRange(generalPaths);
        }
        public List<GeneralPath> Paths = new List<GeneralPath>();

        private List<PlotMarker> markers = new List<PlotMarker>();
        public void AddMarkers(IEnumerable<Point2D> points)
        {
            foreach (var p in points)
            {
                var point = new Point2D(p.X, p.Y);
                // Markers added in a batch get size 100, which DrawFrontLayer draws with radius
                // 50. A single marker from AddMarker gets size 10.
                markers.Add(new PlotMarker(point, 100, Color.Orange));
            }
        }
        public void AddMarker(Point2D point)
        {
            markers.Add(new PlotMarker(point, 10, Color.Orange));
        }
        public void AddInterpolatedCurve(InterpolationMode mode, IEnumerable<Point2D> points)
        {
            var x = points.Select(p => p.X).ToArray();
            var y = points.Select(p => p.Y).ToArray();
            // The loop samples from t = 0 in steps of 0.01 while t stays below 1, so about 100 red
            // markers are added and the value at t = 1 itself is never plotted. The X and Y
            // sequences are interpolated separately with the same t.
            for (double t = 0; t < 1; t += 0.01)
            {
                var px = GetValue(mode, x, t);
                var py = GetValue(mode, y, t);
                var p = new Point2D(px, py);
                markers.Add(new PlotMarker(p, 50, Color.Red));
            }
        }

        private double GetValue(InterpolationMode mode, double[] xs, double t)
        {
            // For None, or for any mode without a case, the result stays 0, which places the
            // sample on an axis.
            double result = 0;
            switch (mode)
            {
                case InterpolationMode.Linear:
                    result = Interpolation.SampleSpline(xs, t);
                    break;
                case InterpolationMode.Bezier:
                    result = Interpolation.EvaluateBezier(xs, t);
                    break;
                case InterpolationMode.CatmullRom:
                    result = Interpolation.CatmullRom(xs, t);
                    break;
                case InterpolationMode.None:
                    break;
            }
            return result;
        }

        public override void ClearData()
        {
            lines.Clear();
            Paths.Clear();
            markers.Clear();
        }

        public void AddLines(IEnumerable<Line2D> lines)
        {
            foreach (var line in lines)
            {
                // A new Line2D is built from the endpoints, so the view keeps its own instance
                // rather than the caller's.
                this.lines.Add(new Line2D(line.GetP1().X, line.GetP1().Y, line.GetP2().X, line.GetP2().Y));
            }
        }

        public void AddLines(IEnumerable<Shape> shapes)
        {
            var line = (Line2D)shapes.First();
        }

        protected override void DrawFrontLayer()
        {
            // The drawing order is lines, then paths, then markers, so markers are painted over
            // the others. The base layer is drawn last.
            foreach (var line in lines)
                Plotter.DrawLine(Pens.Black, line.GetP1(), line.GetP2());
            foreach (var path in Paths)
                Plotter.DrawShape(path, Pens.Blue, null);
            foreach (var marker in markers)
                Plotter.DrawCircle(marker.Location, marker.Size / 2, marker.Color);
            base.DrawFrontLayer();
        }

        public override IList BestViewSizes => bestViewSizes;

        private IList bestViewSizes;
        private void InitBestViewSizes()
        {
            // The sizes are stored as boxed doubles in ascending order, because the IList is
            // untyped. A reader must unbox each entry as double.
            ArrayList list = new ArrayList();
            list.Add((double)25);
            list.Add((double)35);
            list.Add((double)50);
            list.Add((double)100);
            list.Add((double)175);
            list.Add((double)200);
            list.Add((double)250);
            list.Add((double)300);
            list.Add((double)500);
            list.Add((double)1000);
            list.Add((double)2000);
            list.Add((double)3000);
            list.Add((double)5000);
            list.Add((double)7500);
            list.Add((double)10000);
            list.Add((double)50000);
            list.Add((double)90000);
            this.bestViewSizes = list;
        }
    }
}
