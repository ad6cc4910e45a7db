/*
 * Moves the starting point of tiled regions, either for the selected region alone or, in
 * all-surface mode, for other tiled regions by the same 3D offset as well. Dragging is disabled.
 * ObtainPoint turns the mouse position into a new starting point, and OnMouseMove then records the
 * change through StartingPointActions. That change is either a 2D difference for one region or a
 * batch that uses the old points saved per region. Feedback is drawn through several custom GUI
 * elements: circle markers oriented by the surface normal, line primitives, a snapping circle and
 * billboards showing positive tile rates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Materials;
using EditorTools;
using ToolHelpers;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.Skin;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;

namespace ApertureTools
{
    internal partial class MoveStartingPointTool : ToolBase
    {
        #region Constants

        private const int SnappingDistance = 9700;

        #endregion

        #region Private Fields

        private readonly Cursor m_cursor;

        private TiledRegion m_selectedRegion;
        private Point2D m_oldStartingPoint;
        private bool m_moveStartingPointForAllSurface;
        private Dictionary<TiledRegion, Point2D> m_oldStartingPointDict;

        private ColoredLines3DPrimitive m_snappingCircle;

        #endregion

        #region Properties

        public override string InternalDescription
        {
            get { return "Move Starting Point Tool"; }
        }

        #endregion

        #region Gui elements

        private readonly CustomGuiElement m_originalRegionCustomGuiElement;
        private readonly CustomGuiElement m_ghostRegionCustomGuiElement;

        private readonly CustomGuiElement m_rateAreasCustomGuiElement;
        private readonly CustomGuiElement m_linesToAreaCustomGuiElement;

        /// <summary>
        /// These map each 2D guide line to its drawn primitive on the original and ghost elements;
        /// ClearAllState empties the original map here.
        /// </summary>
        private readonly Dictionary<Line2D, ColoredLines3DPrimitive> m_lineToOriginalColoredLines3DPrimitiveDict;
        private readonly Dictionary<Line2D, ColoredLines3DPrimitive> m_lineToGhostColoredLines3DPrimitiveDict;

        private readonly CustomGuiElement m_snappingAssistanceElement;

        private ColoredLines3DPrimitive m_linePrimitive;

        private readonly Dictionary<Point3D, Tuple<TiledRegion, GeometryPrimitive>> m_arrowPrimitives;

        #endregion

        #region Public Override Properties

        public override Cursor ToolCursor
        {
            get { return m_cursor; }
        }

        protected override bool CanDrag
        {
            get { return false; }
        }

        #endregion

        #region Private GUI Utilities

        /// <summary>
        /// Derives the marker's 3D position and orientation from the selected region's surface at
        /// the 2D point; the radius is computed from that point and the camera location.
        /// </summary>
        private GeometryPrimitive BuildArrowPrimitive(Point2D arrowPoint2D, Color arrowColor)
        {
            var normal = m_selectedRegion.Surface.GetNormalAt(arrowPoint2D);
            var arrowPoint3D = m_selectedRegion.Surface.TransformTo3D(arrowPoint2D);

            var radius = RoomHighlighter.CalculateMarkerRadius(arrowPoint3D, Priteza.Framework.Get.DocumentManager.MainDocument.Camera.Location);  
            var circle = new GeometryPrimitive
            {
                Color = arrowColor,
                Geometry = GeometryBuilder.BuildCircle(radius, 30, true)
            };

            circle.IsEnabled = true;
            circle.IsPickable = false;
            circle.IsVisibleBehindObjectsInSpace = true;
            // Drawn above the line primitives, which use ZOrder 0.25.
            circle.ZOrder = 0.75f;
            circle.Transform = Matrix4D.BuildTranslation(arrowPoint3D.X, arrowPoint3D.Y, arrowPoint3D.Z) * Matrix4D.BuildRotationFromDirection(normal);

            return circle;
        }

        #endregion

        #region Event Handlers

        private void TextureUpdateRequested(object sender, EventArgs e)
        {
            // Only positive rates are shown. The billboard index advances just for them, so
            // billboards are filled in order and the array needs at least as many entries as there
            // are positive rates. Example: rates 3, 0, 5 fill billboards 0 and 1 with "3" and "5".
            List<TileRating> newRates = m_tileRatingProvider.GetFinalRates();
            var rateElementsArray = m_rateAreasCustomGuiElement.Primitives.OfType<BillboardPrimitive>().ToArray();

            int index = 0;
            foreach (var rate in newRates)
            {
                if (rate.Rate > 0)
                {
                    rateElementsArray[index].Text = rate.Rate.ToString();
                    rateElementsArray[index].IsEnabled = true;
                    ++index;
                }
            }
        }

        #endregion

        #region Private methods

        private ColoredLines3DPrimitive BuildLinePrimitive(Color color, uint dashWidth = 0)
        {
            return new ColoredLines3DPrimitive
            {
                IsEnabled = true,
                Color = color,
                IsVisibleBehindObjectsInSpace = true,
                DashWidth = dashWidth,
                ZOrder = 0.25f
            };
        }

        private StreightLine3D TransformLineTo3D(Line2D line, TiledRegion tiledRegion)
        {
            // Works on a copy extended by its own length, so it reaches across the region before
            // the intersections are taken.
            Line2D largeLine = new Line2D(line.GetP1(), line.GetP2());
            largeLine.Enlarge(largeLine.Length);
            var intersectionPoints = ShapeTools.GetIntersectionPoints(tiledRegion.Area, largeLine);

            // A line that does not cross the region boundary at least twice yields an empty 3D
            // line.
            if (intersectionPoints.Count < 2)
                return new StreightLine3D();

            // Of all the crossings, the two nearest the region's starting point become the segment
            // ends.
            intersectionPoints = intersectionPoints.OrderBy(p => p.Distance(tiledRegion.StartingPoint)).ToList();

            var firstPoint = intersectionPoints[0];
            var secondPoint = intersectionPoints[1];

            Point3D startPoint = tiledRegion.Surface.TransformTo3D(firstPoint);
            Point3D endPoint = tiledRegion.Surface.TransformTo3D(secondPoint);

            return new StreightLine3D(startPoint, endPoint);
        }

        #endregion

        private void DrawSnappingCircle()
        {
            m_snappingCircle = BuildLinePrimitive(ColorSchema.TileToSaniSnapColor);
            m_originalRegionCustomGuiElement.AddPrimitive(m_snappingCircle);
        }

        private void ClearSnappingCircle()
        {
            // Empties the lines but leaves the primitive in its GUI element, so DrawSnappingCircle
            // must have run first.
            m_snappingCircle.Lines.Clear();
        }

        private void DrawMagneticPoint()
        {
            m_linePrimitive = BuildLinePrimitive(Color.FromArgb(255, ColorSchema.SnappingColor));
            m_linePrimitive.IsEnabled = false;
            m_linesToAreaCustomGuiElement.AddPrimitive(m_linePrimitive);
        }

        #region Overrides

        /// <summary>
        /// Builds the same marker as the 2D overload, but the caller supplies the 3D point and the
        /// normal directly.
        /// </summary>
        private GeometryPrimitive BuildArrowPrimitive(Point3D arrowPoint, Color arrowColor, Vector3D normal)
        {
            var radius = RoomHighlighter.CalculateMarkerRadius(arrowPoint, Priteza.Framework.Get.DocumentManager.MainDocument.Camera.Location);
            var circle = new GeometryPrimitive
            {
                Color = arrowColor,
                Geometry = GeometryBuilder.BuildCircle(radius, 30, true)
            };

            circle.IsEnabled = true;
            circle.IsPickable = false;
            circle.IsVisibleBehindObjectsInSpace = true;
            circle.ZOrder = 0.75f;
            circle.Transform = Matrix4D.BuildTranslation(arrowPoint.X, arrowPoint.Y, arrowPoint.Z) * Matrix4D.BuildRotationFromDirection(normal);

            return circle;
        }

        protected override void OnMouseMove()
        {
            base.OnMouseMove();

            // In all-surface mode every tiled region is registered with its saved old point, and
            // nothing else is done.
            if (m_moveStartingPointForAllSurface)
            {
                CommittStartingPointChanges();

                return;
            }

            // The region is set back to its old starting point before registering, so the action
            // receives the offset from the state it starts in. Example: old (100, 50) and current
            // (130, 40) register a difference of (30, -10).
            var difference = m_selectedRegion.StartingPoint - m_oldStartingPoint;
            m_selectedRegion.StartingPoint = m_oldStartingPoint;

            StartingPointActions.Register(difference, false);
        }

        private void CommittStartingPointChanges()
        {
            List<TiledRegion> changingRegions = new List<TiledRegion>();
            // Collects every tiled region in the registry, not only those on the selected surface.
            changingRegions.AddRange(RegionRegistry.GetAllRegions().OfType<TiledRegion>());
            
            StartingPointActions.Register(changingRegions, m_oldStartingPointDict);
        }

        private void ObtainPoint(Point2D mousePoint, out Point3D p)
        {
            // The old 3D position must be read before the setter moves the starting point, because
            // MoveEntireSurface derives its offset from it.
            p = m_selectedRegion.Surface.TransformTo3D(m_selectedRegion.StartingPoint);

            StartingPointSetter.SetStartingPoint(m_selectedRegion, mousePoint);

            if (m_moveStartingPointForAllSurface)
            {
                MoveEntireSurface(p);
            }
        }

        private void MoveEntireSurface(Point3D oldPoint)
        {
            // The offset is measured in 3D, so regions on other surfaces can follow. Each region
            // adds it to its own 3D starting point and projects the result back onto its surface.
            // Example: an old point at (0,0,100) moved to (50,0,100) shifts each other point by
            // (50,0,0).
            var newSelectedPoint = m_selectedRegion.Surface.TransformTo3D(m_selectedRegion.StartingPoint);
            Vector3D moveVector = new Vector3D(oldPoint, newSelectedPoint);

            foreach (var region in RegionRegistry.GetAllRegions())
            {
                if (ReferenceEquals(region, m_selectedRegion)) continue;
                // When the MoveEntireSurfaceStartingPoint setting is on, regions sharing the
                // selected region's surface object are skipped too.
                if (Get.PritezaSettings.CurrentUserSettings.MoveEntireSurfaceStartingPoint && ReferenceEquals(region.Surface, m_selectedRegion.Surface)) continue;

                var tiledRegion = region as TiledRegion;
                if (tiledRegion == null)continue;

                var oldPointInSurfaceOfTiledRegion = tiledRegion.Surface.TransformTo3D(tiledRegion.StartingPoint);
                var newPointInSurfaceOfTiledRegion = oldPointInSurfaceOfTiledRegion + moveVector;
                var point2DInSurfaceOfTiledRegion = tiledRegion.Surface.Project(newPointInSurfaceOfTiledRegion);

                StartingPointSetter.SetStartingPoint(tiledRegion, point2DInSurfaceOfTiledRegion);
            }
        }

        public override void Reset()
        {
            base.Reset();

            m_selectedRegion = null;
            // Clears the selection and the dragging flag but keeps the line dictionaries.
            m_dragging = false;
        }

        public override void ClearAllState()
        {
            base.ClearAllState();

            m_selectedRegion = null;
            m_lineToOriginalColoredLines3DPrimitiveDict.Clear();
        }

        #endregion
    }
}
