/*
 * Lets the user drag the tiling starting point of a tiled region. Selecting a region rates five
 * candidate points, the corners and the centre of its bounds, by their share of large cut tiles,
 * and shows the positive ratings as billboards. During a drag the point snaps to the nearest
 * candidate within SnappingDistance, and a ghost arrow marks the old point. Mouse down snapshots
 * the old starting points, and mouse up clears the ghost and selects the region again, which rates
 * it anew. The GUI elements built in the constructor are shown by Attach.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using App.RoomEditor;
using EditorTools;
using ToolHelpers;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.Skin;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;

namespace ApertureTools
{
    internal partial class MoveStartingPointTool
    {
        private readonly TileRatingProvider m_tileRatingProvider = new TileRatingProvider();
        /// <summary>
        /// True from a mouse down on a tiled region until mouse up; moves and releases are ignored
        /// otherwise.
        /// </summary>
        private bool m_dragging;

        public MoveStartingPointTool(ToolManager2 manager) : base(manager)
        {
            m_cursor = Get.SkinManager.GetCursorById("Hand_Translate.cur");
            m_originalRegionCustomGuiElement = new CustomGuiElement("MoveStartingPointTool::m_originalRegion");
            m_ghostRegionCustomGuiElement = new CustomGuiElement("MoveStartingPointTool::m_ghostRegion");
            m_rateAreasCustomGuiElement = new CustomGuiElement("MoveStartingPointTool::m_rateAreas");
            m_linesToAreaCustomGuiElement = new CustomGuiElement("MoveStartingPointTool::m_linesToArea");
            m_snappingAssistanceElement = new CustomGuiElement("MoveStartingPointTool::m_snappingAssistance");
            m_lineToOriginalColoredLines3DPrimitiveDict = new Dictionary<Line2D, ColoredLines3DPrimitive>();
            m_lineToGhostColoredLines3DPrimitiveDict = new Dictionary<Line2D, ColoredLines3DPrimitive>();
            m_arrowPrimitives = new Dictionary<Point3D, Tuple<TiledRegion, GeometryPrimitive>>();
        }

        public override bool CanActivate()
        {
            return RegionRegistry.GetAllRegions().OfType<TiledRegion>().Any();
        }

        public override void Attach()
        {
            base.Attach();
            foreach (CustomGuiElement element in new[] { m_originalRegionCustomGuiElement, m_ghostRegionCustomGuiElement, m_rateAreasCustomGuiElement, m_linesToAreaCustomGuiElement, m_snappingAssistanceElement })
                ShowGui(element);
            Select(Get.CurRegion as TiledRegion);
        }

        protected override void HandleInput(int input)
        {
            if (input == MouseDownInput)
            {
                TiledRegion region = SceneLookup.GetTiledRegionOf(PickedObject);
                // Clicks that do not hit a tiled region start no drag.
                if (region == null)
                    return;
                RegionRegistry.SelectRegion(region, false);
                Select(region);
                // Whether Ctrl was held at the press is stored for the rest of the drag.
                m_moveStartingPointForAllSurface = InputState.ControlKey;
                m_oldStartingPoint = region.StartingPoint;
                // Snapshot of every tiled region's starting point at the press.
                m_oldStartingPointDict = RegionRegistry.GetAllRegions().OfType<TiledRegion>().ToDictionary(r => r, r => r.StartingPoint);
                m_dragging = true;
            }
            else if (input == MouseMoveInput && m_dragging)
            {
                DragTo(PickPoint());
            }
            else if (input == MouseUpInput && m_dragging)
            {
                m_dragging = false;
                m_ghostRegionCustomGuiElement.RemoveAllPrimitives();
                // Selecting the region again after release rates it with its new starting point.
                OnMouseMove();
                Select(m_selectedRegion);
            }
        }

        private void DragTo(Point3D hit)
        {
            if (m_selectedRegion?.Surface == null || hit.IsNaN())
                return;
            Point2D point = m_selectedRegion.Surface.Project(hit);
            TileRating nearest = m_tileRatingProvider.GetFinalRates().OrderBy(r => r.Point.DistanceSqr(point)).FirstOrDefault();
            // SnappingDistance is compared with a squared distance, so it holds a squared length;
            // e.g. 2500 snaps within 50 units, the radius ShowMarker draws.
            bool snapped = nearest != null && nearest.Point.DistanceSqr(point) < SnappingDistance;
            m_linePrimitive.Lines.Clear();
            if (snapped)
            {
                point = nearest.Point;
                // A guide line runs from the mouse hit to the snapped candidate.
                m_linePrimitive.Lines.Add(new StreightLine3D(hit, m_selectedRegion.Surface.TransformTo3D(point)));
            }
            m_linePrimitive.IsEnabled = snapped;
            Point3D old;
            ObtainPoint(point, out old);
            m_ghostRegionCustomGuiElement.RemoveAllPrimitives();
            // Semi-transparent arrow (alpha 120) at the starting point held before the drag.
            m_ghostRegionCustomGuiElement.AddPrimitive(BuildArrowPrimitive(m_selectedRegion.Surface.TransformTo3D(m_oldStartingPoint), Color.FromArgb(120, ColorSchema.TiledRegionStartingPointBorderIn3DColor), m_selectedRegion.Surface.GetNormalAt(m_oldStartingPoint)));
            ShowMarker();
            ChangeManager.Invalidate(this, m_selectedRegion.Surface.Construction, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }

        private void Select(TiledRegion region)
        {
            m_selectedRegion = region;
            m_rateAreasCustomGuiElement.RemoveAllPrimitives();
            m_tileRatingProvider.Update(region);
            if (region?.Surface != null)
            {
                // Only ratings above zero get a billboard.
                foreach (TileRating rate in m_tileRatingProvider.GetFinalRates().Where(r => r.Rate > 0))
                    m_rateAreasCustomGuiElement.AddPrimitive(new BillboardPrimitive { Position = region.Surface.TransformTo3D(rate.Point), ForegroundColor = Color.White, BackgroundColor = Color.FromArgb(160, ColorSchema.ActiveControlColor), IsVisibleBehindObjectsInSpace = true });
                TextureUpdateRequested(this, EventArgs.Empty);
            }
            // The snapping circle and magnetic point are drawn only while no circle exists yet.
            if (m_snappingCircle == null)
            {
                DrawSnappingCircle();
                DrawMagneticPoint();
            }
            ShowMarker();
        }

        private void ShowMarker()
        {
            m_originalRegionCustomGuiElement.RemoveAllPrimitives();
            ClearSnappingCircle();
            m_originalRegionCustomGuiElement.AddPrimitive(m_snappingCircle);
            if (m_selectedRegion?.Surface != null)
            {
                m_originalRegionCustomGuiElement.AddPrimitive(BuildArrowPrimitive(m_selectedRegion.StartingPoint, ColorSchema.TiledRegionStartingPointBorderIn3DColor));
                Point3D center = m_selectedRegion.Surface.TransformTo3D(m_selectedRegion.StartingPoint);
                double radius = Math.Sqrt(SnappingDistance);
                Vector3D normal = m_selectedRegion.Surface.GetNormalAt(m_selectedRegion.StartingPoint);
                // Reference direction for the circle: the X axis for a near-horizontal face
                // (|normal.Z| > 0.9), else Z × normal, which is horizontal on a wall.
                Vector3D u = Math.Abs(normal.Z) > 0.9 ? Vector3D.OrtX : Vector3D.OrtZ.VectorProduct(normal);
                u.Normalize();
                // 32 segments of π/16 (11.25 degrees) each make the full circle.
                for (int i = 0; i < 32; i++)
                {
                    Point3D a = center + Matrix4D.BuildRotation(normal, i * Math.PI / 16).Transform(u) * radius;
                    Point3D b = center + Matrix4D.BuildRotation(normal, (i + 1) * Math.PI / 16).Transform(u) * radius;
                    m_snappingCircle.Lines.Add(new StreightLine3D(a, b));
                }
            }
            Redraw();
        }

        /// <summary>
        /// Rates candidate starting points by setting each on the region in turn and counting the
        /// resulting tiles.
        /// </summary>
        private sealed class TileRatingProvider
        {
            private readonly List<TileRating> rates = new List<TileRating>();

            public void Update(TiledRegion region)
            {
                rates.Clear();
                // Without a main tile or with an empty area, the list stays empty, so there are no
                // billboards and no snapping.
                if (region?.TilingSchema?.MainTile == null || region.Area.IsEmpty())
                    return;
                Rectangle2D b = region.Area.GetBounds();
                Point2D old = region.StartingPoint;
                foreach (Point2D point in new[] { new Point2D(b.MinX, b.MinY), new Point2D(b.MaxX, b.MinY), new Point2D(b.MinX, b.MaxY), new Point2D(b.MaxX, b.MaxY), new Point2D(b.CenterX, b.CenterY) })
                {
                    // Temporary: the real starting point is restored after the loop. Rate is the
                    // integer percentage of large cut tiles, e.g. 7 of 9 gives 77; no tiles give
                    // 0.
                    region.StartingPoint = point;
                    int count = region.TileRegions.Count;
                    int large = region.TileRegions.Count(t => t.GetCutPart() == TileCutPart.Large);
                    rates.Add(new TileRating(point, count == 0 ? 0 : 100 * large / count));
                }
                region.StartingPoint = old;
            }

            public List<TileRating> GetFinalRates()
            {
                // Returns the live list, which the next Update clears and refills.
                return rates;
            }
        }
    }
}
