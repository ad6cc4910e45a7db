/*
 * Builds the lists of GUI primitives that a 3D view draws to highlight the current selection:
 * tiled and plain surface regions, edges, roof dormers, roof bevels and corner murals, apertures,
 * walls, room objects, groups, murals and wheelchair-access areas. Each public TryBuild… entry
 * point first gathers its candidate objects from selection collections, current-object properties
 * and visibility and grouping flags, and returns false with a null list when none are left. It
 * then chooses an output by HighlightSelectionStyles: Rectangle yields bounding-box shells whose
 * edge lines are pushed off nearby room surfaces, and Fill yields filled or outlined geometry
 * built from the objects' own surfaces. Most private Build…/Calculate… helpers form a chain from
 * object to BoundingBox or IndexedFaceSet to primitive, and they share only the lazily created
 * billboard texture.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Priteza.Datamodel;
using Priteza.Defaults;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Framework.Skin;
using Priteza.Datamodel.Architect;
using Priteza.Framework.UI.DrawingLayers;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Edges;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Sanitary;
using System.Linq;
using Priteza.Framework.UI;
using PritezaMath;
using Region = Priteza.Datamodel.Regions.Region;

namespace App.Materials
{
    /// <summary>
    /// Every member is static and, apart from cachedTexture, keeps no state between calls, so each
    /// call builds its primitives from the current model and global settings.
    /// </summary>
    internal static class RoomHighlighter
    {
        public const double DefaultOffset = 1;
        private const float ConstructionOffset = 1;
        private const float MuralOffset = 6;
        private const float WallOffset = 11;
        private const float ReferenceDistance = 7500;
        private const float CircleRadiusFactor = 35;
        private const float MarkerRadiusFactor = 25;
        private const float MinCircleRadius = 8;
        private const float MinMarkerRadius = 5;
        private const float MaxRadius = 80;
        private const int LabelWidthFactor = 112;
        private const int MinLabelWidth = 24;
        private const int LabelHeightFactor = 139;
        private const int MinLabelHeight = 27;
        private const float FontScaleFactor = 2.5f;
        private const float MinFontScale = 1.0f;
        private const float MaxFontScale = 3.0f;
        /// <summary>
        /// Billboard background texture created on the first GetBillboardTexture call, from the
        /// colour passed at that time, and returned unchanged by every later call.
        /// </summary>
        private static MemoryTextureSource cachedTexture;
        #region Highlight room high
        /// <summary>
        /// Returns true with primitives in gp when anything in the room is highlighted, otherwise
        /// false with gp set to null. Rectangle mode boxes the selected regions of every surface
        /// plus the current region. Fill mode walks every region of every surface and emits tile,
        /// border and fill primitives, and in some cases a starting-point circle sized from
        /// cameraPosition.
        /// </summary>
        public static bool BuildRoomRegionHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Room room, bool leaveGroupedObjects, bool fillInSelectedSurfaces, bool drawBorderForSelectedSurfaces, bool drawFillInForSelectedSubsurfaces, bool drawBorderForSelectedSubsurfaces, bool suppressBorderSurface, bool drawBordersForBorderSurfaces, bool drawBordersForTechnicalRegions, Priteza.Geom3D.Point3D cameraPosition, out List<GuiPrimitive> gp)
        {
            // Only Rectangle and Fill are handled here, so any other style, Border included,
            // reaches the default branch and throws.
            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    List<Region> overlappingRegions = new List<Region>();
                    foreach (Surface s in room.AllSurfaces)
                    {
                        // Each surface's MainRegion supplies the regions selected under it, and
                        // all of them go into a single flat list that is boxed region by region.
                        overlappingRegions.AddRange(s.MainRegion.GetSelectedRegions());
                    }

                    // The current region is added even when it is not among the selected regions,
                    // but only for the two region kinds that CalculateRegionBoundingBox can
                    // measure. Any other kind would give a null box.
                    if (room.CurrentRegion is VisibleRegion || room.CurrentRegion is FreeBorderRegion)
                    {
                        overlappingRegions.Add(room.CurrentRegion);
                    }

                    // If nothing is selected and the current region is of another kind, there is
                    // nothing to box, so the caller gets false and a null list rather than an
                    // empty one.
                    if (overlappingRegions.Count <= 0)
                    {
                        gp = null;
                        return false;
                    }
                    gp = BuildRegionBoxes(room, overlappingRegions);
                    return true;
                case HighlightSelectionStyles.Fill:
                    
                    gp = new List<GuiPrimitive>();

                    foreach (Surface currentSurface in room.AllSurfaces)
                    {
                        // RegionsInHiererhy lists nested regions as well as the main one, so a
                        // subregion inside a tiled region gets its own primitives next to its
                        // parent's.
                        foreach (Region region in currentSurface.MainRegion.RegionsInHiererhy)
                        {
                            // Regions detached from a surface have no plane to project onto and
                            // are skipped before the construction lookup, which would otherwise
                            // dereference null.
                            if(region.Surface == null)
                                continue;
                            Construction construction = region.Surface.Construction;
                            // Regions whose construction is invisible or hidden are skipped. A
                            // region with no construction at all is still drawn.
                            if (construction != null && (!construction.Visible || construction.Hidden))
                                continue;
                            if (region is VisibleRegion visibleRegion)
                            {
                                // A region counts as selected when it is flagged Selected or is
                                // the room's current region, which lets the current region show in
                                // selected colours without being in the selection set.
                                bool isSelected = visibleRegion.Selected || visibleRegion == room.CurrentRegion;
                                // Arguments go in by position, so in the callee
                                // leaveGroupedObjects becomes drawSelectionBorder,
                                // fillInSelectedSurfaces becomes drawTileOutlines,
                                // drawBorderForSelectedSurfaces becomes drawRegionBorder,
                                // drawFillInForSelectedSubsurfaces becomes fillInTileParts,
                                // drawBorderForSelectedSubsurfaces becomes drawTileBorders,
                                // drawBordersForBorderSurfaces becomes applyTileThickness and
                                // drawBordersForTechnicalRegions becomes fillTechnicalRegions.
                                gp.AddRange(BuildVisibleRegionPrimitives(visibleRegion, isSelected, leaveGroupedObjects, fillInSelectedSurfaces, drawBorderForSelectedSurfaces, drawFillInForSelectedSubsurfaces, drawBorderForSelectedSubsurfaces, drawBordersForBorderSurfaces, drawBordersForTechnicalRegions));

                                // The starting-point circle is considered only for a region with a
                                // non-empty area and only when suppressBorderSurface is set, and
                                // then only for tiled regions.
                                if (!visibleRegion.Area.IsEmpty())
                                {
                                    if (suppressBorderSurface)
                                    {
                                        if (visibleRegion is TiledRegion tRegion)
                                        {
                                            // By default the circle is drawn for every tiled
                                            // region except the globally current one. The two
                                            // checks below can switch it back on for that region.
                                            bool drawIn3d = tRegion != Get.CurRegion;

                                            // This flag is read from the global 3D tile drawing
                                            // layers, not from this method's arguments, so the
                                            // same room can give different output under different
                                            // view settings.
                                            bool has3DSettings = View3DDrawingConfiguration.TileDrawing3DLayers.HasFlag(DrawingLayer3DTypes.TileBorderAroundSurfacesThatDoNotBelongToCommonGroup);

                                            // For the current region the circle returns when the
                                            // tile-border layer flag is set and the user's
                                            // HighlightSelection setting is off.
                                            if (tRegion == Get.CurRegion && has3DSettings && !Get.PritezaSettings.CurrentUserSettings.HighlightSelection)
                                            {
                                                drawIn3d = true;
                                            }

                                            // In the Tiles3DView work mode with the layer flag
                                            // set, the circle is drawn for every tiled region, the
                                            // current one included.
                                            if (Get.UIManager.WorkMode == WorkModes.Tiles3DView && has3DSettings)
                                            {
                                                drawIn3d = true;
                                            }
                                            if (drawIn3d)
                                            {
                                                ColoredCircle3DPrimitive circlePrimitive = new ColoredCircle3DPrimitive();
                                                ConfigureStartingPointCircle(tRegion, circlePrimitive, cameraPosition);
                                                gp.Add(circlePrimitive);
                                            }
                                        }
                                    }
                                }
                            }
                            else if (region is FreeBorderRegion freeBorderRegion)
                            {
                                // A free border region counts as selected only when it is the
                                // current region. Its own Selected flag is not consulted.
                                bool isSelected = freeBorderRegion == room.CurrentRegion;
                                foreach (VisibleRegion newRegion in freeBorderRegion.CosmeticRegions.OfType<VisibleRegion>())
                                {
                                    // Each VisibleRegion among the cosmetic regions is drawn with
                                    // the same flags as a plain visible region, except the last
                                    // argument, which is false, so technical-region fill never
                                    // appears here.
                                    gp.AddRange(BuildVisibleRegionPrimitives(newRegion, isSelected, leaveGroupedObjects, fillInSelectedSurfaces, drawBorderForSelectedSurfaces, drawFillInForSelectedSubsurfaces, drawBorderForSelectedSubsurfaces, drawBordersForBorderSurfaces, false));
                                }
                            }
                        }
                    }

                    // Fill mode also reports false and null when no region produced any primitive,
                    // for example when every construction is hidden.
                    if (gp.Count <= 0)
                    {
                        gp = null;
                        return false;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }
            return true;
        }

        /// <summary>
        /// Turns one visible region into fill and line primitives. Geometry is first sorted into
        /// buckets: selection outline, region borders, tile outlines, large/medium/small tile
        /// fills, opaque and semitransparent tile borders, and technical fill. Each bucket then
        /// becomes at most one primitive, so the number of primitives depends on which buckets end
        /// up non-empty, not on how many tiles there are. A region without a surface gives an empty
        /// list.
        /// </summary>
        private static List<GuiPrimitive> BuildVisibleRegionPrimitives(VisibleRegion region, bool isSelected, bool drawSelectionBorder, bool drawTileOutlines, bool drawRegionBorder, bool fillInTileParts, bool drawTileBorders, bool applyTileThickness, bool fillTechnicalRegions)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            if (region?.Surface == null)
            {
                return result;
            }

            // Border lines for selected regions go into the opaque lists and those for unselected
            // regions into the Semitransparent lists, so one region can fill either set but never
            // both.
            List<StreightLine3D> selectionLines = new List<StreightLine3D>();
            IndexedFaceSet largeFill = new IndexedFaceSet(false, false);
            List<StreightLine3D> largeBorders = new List<StreightLine3D>();
            List<StreightLine3D> largeBordersSemitransparent = new List<StreightLine3D>();
            IndexedFaceSet mediumFill = new IndexedFaceSet(false, false);
            List<StreightLine3D> mediumBorders = new List<StreightLine3D>();
            List<StreightLine3D> mediumBordersSemitransparent = new List<StreightLine3D>();
            IndexedFaceSet smallFill = new IndexedFaceSet(false, false);
            IndexedFaceSet technicalFill = new IndexedFaceSet(false, false);
            List<StreightLine3D> smallBorders = new List<StreightLine3D>();
            List<StreightLine3D> smallBordersSemitransparent = new List<StreightLine3D>();
            List<StreightLine3D> tileOutlines = new List<StreightLine3D>();
            List<StreightLine3D> regionBorders = new List<StreightLine3D>();

            // Breaks an area's outline into 2D segments and maps both ends of each into 3D with
            // the given function, so the same helper serves flat planes, shifted planes and
            // curved-surface parts.
            List<StreightLine3D> ToLines(Area area, Func<Point2D, Point3D> transform)
            {
                List<StreightLine3D> lines = new List<StreightLine3D>();
                foreach (Segment2D segment in ShapeTools.CreateSegmentsFromShape(area, (AffineTransform)null, 1.0))
                {
                    lines.Add(new StreightLine3D(transform(segment.P1), transform(segment.P2)));
                }
                return lines;
            }

            // Empty geometry is dropped so no primitive is added for a bucket that collected
            // nothing. Filled geometry is made double-sided so it stays visible from behind the
            // surface.
            void AddFill(IndexedFaceSet geometry, Color color)
            {
                if (geometry.Coords.Count <= 0)
                    return;
                geometry.MakeDoubleside();
                result.Add(new GeometryPrimitive
                {
                    Color = color,
                    Geometry = geometry,
                    IsEnabled = true,
                    IsVisibleBehindObjectsInSpace = true,
                    Transform = IdentityTransform.Instance,
                    ZOrder = 1f
                });
            }

            // Each non-empty line bucket becomes one ColoredLines3DPrimitive that also draws
            // behind other objects. Its zOrder is chosen by the caller per bucket.
            void AddLines(List<StreightLine3D> lines, Color color, float zOrder)
            {
                if (lines.Count <= 0)
                    return;
                var linesPrimitive = new ColoredLines3DPrimitive
                {
                    Color = color,
                    IsEnabled = true,
                    IsVisibleBehindObjectsInSpace = true,
                    ZOrder = zOrder
                };
                linesPrimitive.Lines.AddRange(lines);
                result.Add(linesPrimitive);
            }

            if (region is TiledRegion tiledRegion)
            {
                // Each entry is a tile, the plane used to lift its outline into 3D, and the 2D
                // area to draw. On curved surfaces one tile can appear once per surface part it
                // overlaps, each time with a clipped area.
                List<Tuple<TileRegion, Plane, Area>> tiles = new List<Tuple<TileRegion, Plane, Area>>();
                if (tiledRegion.Surface is PlaneSurface tiledPlaneSurface)
                {
                    Plane plane = tiledPlaneSurface.GlobalPlane;
                    // Murals marked Disable3DTilesForMurals turn off the thickness shift even when
                    // the caller asked for it, so their tiles lie on the surface plane itself.
                    if (tiledRegion.Surface?.Construction != null)
                    {
                        Mural mural = tiledRegion.Surface.Construction as Mural;
                        if (mural != null && mural.Disable3DTilesForMurals)
                        {
                            applyTileThickness = false;
                        }
                    }
                    // When the shift applies, the plane is moved by the main tile's thickness so
                    // tile lines sit on the tile faces. With no tiling schema or main tile the
                    // thickness is null and the plane stays as it is.
                    if (applyTileThickness)
                    {
                        float? thickness = tiledRegion.TilingSchema?.MainTile?.Thickness;
                        if (thickness.HasValue)
                        {
                            plane.Shift(thickness.Value);
                        }
                    }
                    // All tiles of a flat surface share the single plane, and each keeps its full
                    // area.
                    foreach (TileRegion tile in tiledRegion.TileRegions)
                    {
                        tiles.Add(new Tuple<TileRegion, Plane, Area>(tile, plane, tile.Area));
                    }
                    // The selection outline follows the whole region's area on the same plane as
                    // the tiles, shifted plane included.
                    if (isSelected && drawSelectionBorder)
                    {
                        selectionLines.AddRange(ToLines(region.Area, p => plane.TransformTo3D(p)));
                    }
                }
                else if (tiledRegion.Surface is CurvedSurface tiledCurvedSurface)
                {
                    // A curved surface is unrolled into its parts laid end to end along X. For
                    // example, parts 100 and 150 long cover the strips X 0–100 and X 100–250, each
                    // as tall as the region's bounds.
                    double shiftX = 0.0;
                    Rectangle2D bounds = tiledRegion.Area.GetBounds();
                    foreach (CurvedSurfacePart part in tiledCurvedSurface.Parts)
                    {
                        Area partArea = new Area(shiftX, bounds.Y, part.RealLength, bounds.Height);
                        foreach (TileRegion tile in tiledRegion.TileRegions)
                        {
                            Area tileArea = partArea.Clone();
                            tileArea.Intersect(tile.Area);
                            // Clipped pieces that are empty or smaller than 0.01 in area are
                            // skipped, so tiles that only touch a strip along its boundary give no
                            // degenerate outlines.
                            if (tileArea.IsEmpty() || tileArea.CalculateArea() < 0.01)
                                continue;
                            // The part's plane is built from the running X offset and then moved
                            // by the construction's global matrix. The shift is not applied on
                            // curved surfaces, so applyTileThickness has no effect there.
                            Plane partPlane = part.CalculatePlane(tiledCurvedSurface, shiftX);
                            partPlane.Transform(region.Surface.Construction.GlobalMatrix);
                            tiles.Add(new Tuple<TileRegion, Plane, Area>(tile, partPlane, tileArea));
                        }
                        shiftX += part.RealLength;
                    }
                    if (isSelected && drawSelectionBorder)
                    {
                        // On curved surfaces the selection outline comes from the surface's own
                        // border lines within the region's bounds, not from the region area traced
                        // by ToLines.
                        selectionLines.AddRange(BaseTool3D.GetCurvedSurfaceBorderLines(tiledCurvedSurface, bounds));
                    }
                }

                foreach (Tuple<TileRegion, Plane, Area> tile in tiles)
                {
                    TileRegion tileRegion = tile.Item1;
                    Plane tilePlane = tile.Item2;
                    Area tileArea = tile.Item3;
                    List<StreightLine3D> tileLines = ToLines(tileArea, p => tilePlane.TransformTo3D(p));
                    // The tile's cut part picks the bucket set. Borders, outlines and fill are
                    // decided separately, so one tile can add to all three.
                    switch (tileRegion.GetCutPart())
                    {
                        case TileCutPart.Large:
                            if (drawTileBorders)
                            {
                                // Selected regions get opaque borders and unselected ones the
                                // semitransparent colour, which keeps the tile-cut pattern visible
                                // on surfaces that are not selected.
                                if (isSelected)
                                    largeBorders.AddRange(tileLines);
                                else
                                    largeBordersSemitransparent.AddRange(tileLines);
                            }
                            if (drawTileOutlines)
                            {
                                tileOutlines.AddRange(tileLines);
                            }
                            // Tile fill is only ever produced for the selected region. Unselected
                            // regions get at most lines.
                            if (isSelected && fillInTileParts)
                            {
                                largeFill.AddShape(tileArea, tilePlane, false, 1.0);
                            }
                            break;
                        case TileCutPart.Medium:
                            if (drawTileBorders)
                            {
                                if (isSelected)
                                    mediumBorders.AddRange(tileLines);
                                else
                                    mediumBordersSemitransparent.AddRange(tileLines);
                            }
                            if (drawTileOutlines)
                            {
                                tileOutlines.AddRange(tileLines);
                            }
                            if (isSelected && fillInTileParts)
                            {
                                mediumFill.AddShape(tileArea, tilePlane, false, 1.0);
                            }
                            break;
                        case TileCutPart.Small:
                            if (drawTileBorders)
                            {
                                if (isSelected)
                                    smallBorders.AddRange(tileLines);
                                else
                                    smallBordersSemitransparent.AddRange(tileLines);
                            }
                            if (drawTileOutlines)
                            {
                                tileOutlines.AddRange(tileLines);
                            }
                            if (isSelected && fillInTileParts)
                            {
                                smallFill.AddShape(tileArea, tilePlane, false, 1.0);
                            }
                            break;
                        default:
                            // A cut part outside Large, Medium and Small throws instead of being
                            // ignored, so a new TileCutPart value needs a case here.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            else if (region.Surface is PlaneSurface planeSurface)
            {
                // On a flat non-tiled surface, selection takes priority: a selected region gets
                // only the selection outline plus any technical fill, and never the plain region
                // border.
                if (isSelected && drawSelectionBorder)
                {
                    selectionLines.AddRange(ToLines(region.Area, p => region.Surface.TransformTo3D(p)));
                    if (fillTechnicalRegions && region is TechnicalRegion)
                    {
                        technicalFill.AddShape(region.Area, planeSurface.GlobalPlane, false, 1.0);
                    }
                }
                else if (drawRegionBorder || fillTechnicalRegions && region is TechnicalRegion)
                {
                    if (region is TechnicalRegion && fillTechnicalRegions)
                    {
                        technicalFill.AddShape(region.Area, planeSurface.GlobalPlane, false, 1.0);
                    }
                    if (drawRegionBorder)
                    {
                        regionBorders.AddRange(ToLines(region.Area, p => region.Surface.TransformTo3D(p)));
                    }
                }
            }
            else if (region.Surface is CurvedSurface curvedSurface)
            {
                // Non-tiled curved regions are clipped strip by strip like tiles, but their lines
                // are mapped through the surface's own TransformTo3D rather than a per-part plane.
                double shiftX = 0.0;
                Rectangle2D bounds = region.Area.GetBounds();
                foreach (CurvedSurfacePart part in curvedSurface.Parts)
                {
                    Area partArea = new Area(shiftX, bounds.Y, part.RealLength, bounds.Height).Clone();
                    partArea.Intersect(region.Area);
                    // The same 0.01 threshold as for tiles drops empty or sliver pieces of the
                    // region.
                    if (!partArea.IsEmpty() && !(partArea.CalculateArea() < 0.01))
                    {
                        if (isSelected && drawSelectionBorder)
                        {
                            selectionLines.AddRange(ToLines(partArea, p => region.Surface.TransformTo3D(p)));
                        }
                        else if (drawRegionBorder)
                        {
                            regionBorders.AddRange(ToLines(partArea, p => region.Surface.TransformTo3D(p)));
                        }
                    }
                    shiftX += part.RealLength;
                }
            }

            // Fills are added before lines, so the result list always has fill primitives first
            // and line primitives after them.
            AddFill(largeFill, ColorSchema.TileCutPartLargeFillIn3DColor);
            AddFill(mediumFill, ColorSchema.TileCutPartMediumFillIn3DColor);
            AddFill(smallFill, ColorSchema.TileCutPartSmallFillIn3DColor);
            // Technical fill is emitted only when the region is a TechnicalRegion, with the colour
            // for its technical type at alpha 80 out of 255.
            if (region is TechnicalRegion technicalRegion)
            {
                AddFill(technicalFill, Color.FromArgb(80, ColorSchema.GetTechnicalRegionColor(technicalRegion.TechnicalType)));
            }

            // Selection and region borders draw at ZOrder 0.75 and plain tile outlines at 0.5. All
            // the tile-cut border buckets also use 0.75.
            AddLines(selectionLines, ColorSchema.RegionIn3DColor, 0.75f);
            AddLines(tileOutlines, ColorSchema.RegionIn3DSemitransparentColor2, 0.5f);
            AddLines(regionBorders, ColorSchema.RegionIn3DSemitransparentColor2, 0.75f);
            AddLines(largeBorders, ColorSchema.TileCutPartLargeBorderIn3DColor, 0.75f);
            AddLines(largeBordersSemitransparent, ColorSchema.TileCutPartLargeBorderIn3DSemitransparentColor, 0.75f);
            AddLines(mediumBorders, ColorSchema.TileCutPartMediumBorderIn3DColor, 0.75f);
            AddLines(mediumBordersSemitransparent, ColorSchema.TileCutPartMediumBorderIn3DSemitransparentColor, 0.75f);
            AddLines(smallBorders, ColorSchema.TileCutPartSmallBorderIn3DColor, 0.75f);
            AddLines(smallBordersSemitransparent, ColorSchema.TileCutPartSmallBorderIn3DSemitransparentColor, 0.75f);

            return result;
        }

        /// <summary>
        /// Each region's box becomes a solid box plus edge lines offset from the room's surfaces.
        /// Regions that give no box (null) are left out.
        /// </summary>
        private static List<GuiPrimitive> BuildRegionBoxes(Room room, IEnumerable<Region> regions)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            foreach (Region region in regions)
            {
                BoundingBox box = CalculateRegionBoundingBox(region);
                if (box != null)
                {
                    result.AddRange(BuildSelectionBox(room, box, false));
                }
            }

            return result;
        }

        /// <summary>
        /// Measures a region by extruding it into thin solid geometry and taking its bounds. Only
        /// visible and free border regions can be measured, and the result is enlarged by 1 on top
        /// of that extrusion.
        /// </summary>
        private static BoundingBox CalculateRegionBoundingBox(Region region)
        {
            if (region is VisibleRegion visibleRegion)
            {
                // An identity-constructed Matrix4D is passed, so the only placement comes from the
                // construction's connector inside the geometry builders.
                Geometry3D geometry = BuildRegionGeometry(new Matrix4D(), visibleRegion);
                if (geometry != null)
                {
                    BoundingBox box = geometry.GetBoundingBox(IdentityTransform.Instance);
                    box.Enlarge(1);
                    return box;
                }
            }

            // A free border region has no geometry of its own, so the geometry of every region in
            // its hierarchy that can be built is merged and one box is taken around the union.
            if (region is FreeBorderRegion freeBorderRegion)
            {
                IndexedFaceSet geometry = new IndexedFaceSet(false);
                foreach (Region child in freeBorderRegion.RegionsInHiererhy)
                {
                    Geometry3D childGeometry = BuildRegionGeometry(new Matrix4D(), child);
                    if (childGeometry != null)
                    {
                        geometry.Add(childGeometry);
                    }
                }
                BoundingBox box = geometry.GetBoundingBox(IdentityTransform.Instance);
                box.Enlarge(1);
                return box;
            }

            // Any other region kind, or a visible region whose geometry could not be built, gives
            // null and is skipped by BuildRegionBoxes.
            return null;
        }

        /// <summary>
        /// Chooses the extrusion routine by surface type. A region without a surface, or on a
        /// surface that is neither planar nor curved, gives null.
        /// </summary>
        private static Geometry3D BuildRegionGeometry(Matrix4D matrix, Region region)
        {
            if (region.Surface == null)
            {
                return null;
            }
            if (region.Surface is PlaneSurface)
            {
                return BuildPlaneRegionGeometry(region, matrix);
            }
            if (region.Surface is CurvedSurface)
            {
                return BuildCurvedRegionGeometry(region, matrix);
            }
            return null;
        }

        /// <summary>
        /// Extrudes every part of the curved surface as a slab from -0.5 to 0.5 along the part's
        /// plane and merges them into one geometry. Each slab covers the part's full length and the
        /// region's bounds height, whatever the region's horizontal extent.
        /// </summary>
        private static Geometry3D BuildCurvedRegionGeometry(Region region, Matrix4D matrix)
        {
            IndexedFaceSet result = new IndexedFaceSet(false);
            CurvedSurface curvedSurface = region.Surface as CurvedSurface;
            if (curvedSurface == null)
            {
                return null;
            }

            // When the construction has a global connector, its matrix is applied ahead of the
            // given matrix. Without a construction or connector, only the given matrix is applied.
            AbstractConnector connector = curvedSurface.Construction?.GlobalConnector;
            double shiftX = 0.0;
            Rectangle2D bounds = region.Area.GetBounds();
            foreach (CurvedSurfacePart part in curvedSurface.Parts)
            {
                Area partArea = new Area(shiftX, bounds.Y, part.RealLength, bounds.Height);
                IndexedFaceSet partGeometry = BaseTool3D.ExtrudeWithCaps(part.CalculatePlane(curvedSurface, shiftX), partArea, -0.5, 0.5, true, true);
                partGeometry.ApplyTransform(connector == null ? matrix : connector.Matrix * matrix);
                result.AddGeometryWithoutTextureCoords(partGeometry);
                // The offset accumulates the real lengths, so each part's plane and strip start
                // where the previous part ended.
                shiftX += part.RealLength;
            }
            return result;
        }

        /// <summary>
        /// Extrudes the region's area on the plane taken at the surface origin into a slab from
        /// -0.5 to 0.5 and moves it by the construction connector's matrix when there is one.
        /// </summary>
        private static Geometry3D BuildPlaneRegionGeometry(Region region, Matrix4D matrix)
        {
            IndexedFaceSet geometry = BaseTool3D.ExtrudeWithCaps(region.Surface.GetPlaneAt(Point2D.Zero), region.Area, -0.5, 0.5, true, true);
            AbstractConnector connector = region.Surface.Construction.GlobalConnector;
            geometry.ApplyTransform(connector == null ? matrix : connector.Matrix * matrix);
            return geometry;
        }

        /// <summary>
        /// Builds a basis from a triangle and its normal: up is the normal, right is perpendicular
        /// to normal and the edge from vertex2 to vertex0, and direction is recomputed from right
        /// and up so it is perpendicular to both. With withOffset, a rotation about Z of π/2, or
        /// 3π/2 for clockwise normals facing away from side, is combined with that basis.
        /// </summary>
        public static Priteza.Geom3D.Matrix4D BuildOrientationMatrix(PritezaMath.Float3 vertex0, PritezaMath.Float3 vertex1, PritezaMath.Float3 vertex2, PritezaMath.Float3 normal, bool normalIsCW, bool withOffset)
        {
            PritezaMath.Float3 direction = vertex0 - vertex2;
            direction = direction.Normalize();

            // side comes from vertex1 itself crossed with the edge direction, not from an edge
            // vector, and is used only in the dot-product test that picks the rotation angle.
            PritezaMath.Float3 side = -PritezaMath.Float3.Cross(vertex1, direction);
            side = side.Normalize();

            PritezaMath.Float3 up = normal;
            PritezaMath.Float3 right = -PritezaMath.Float3.Cross(up, direction);
            right = right.Normalize();

            direction = -PritezaMath.Float3.Cross(right, up);
            // When normalIsCW is false the angle is always π/2. When it is true, a dot product of
            // side and normal above zero keeps π/2 and anything else, zero included, gives 3π/2.
            float angle = !normalIsCW || PritezaMath.Float3.Dot(side, normal) > 0.0f ? 1.57079637f : 4.712389f;
            if (!withOffset)
            {
                return CreateBasisMatrix(right, up, direction, vertex2);
            }
            return CreateRotationMatrix(angle) * CreateBasisMatrix(right, up, direction, vertex2);
        }
        /// <summary>
        /// Fills a 3×3 Matrix4D with cos and sin of angleZ for a rotation about the Z axis. For π/2
        /// the rows are (0, 1, 0), (-1, 0, 0), (0, 0, 1), apart from float rounding in the cosine.
        /// </summary>
        public static Priteza.Geom3D.Matrix4D CreateRotationMatrix(float angleZ)
        {
            double cos = Math.Cos(angleZ);
            double sin = Math.Sin(angleZ);
            return new Priteza.Geom3D.Matrix4D(cos, sin, 0.0f, (-sin), cos, 0.0f, 0.0f, 0.0f, 1.0f);
        }
        /// <summary>
        /// The three axes become the matrix rows in X, Y, Z order.
        /// </summary>
        public static Priteza.Geom3D.Matrix4D CreateBasisMatrix(PritezaMath.Float3 xAxis, PritezaMath.Float3 yAxis, PritezaMath.Float3 zAxis, PritezaMath.Float3 origin)
        {
            return new Priteza.Geom3D.Matrix4D((xAxis.X), (xAxis.Y), (xAxis.Z), 
                                     (yAxis.X), (yAxis.Y), (yAxis.Z), 
                                     (zAxis.X), (zAxis.Y), (zAxis.Z));
        }
        /// <summary>
        /// Places a 16-segment circle at the region's starting point, facing along the surface
        /// normal there, with a radius that grows with camera distance. A region without a surface
        /// leaves the primitive disabled and its other properties untouched.
        /// </summary>
        public static void ConfigureStartingPointCircle(TiledRegion region, ColoredCircle3DPrimitive p, Priteza.Geom3D.Point3D camPos)
        {
            if (region.Surface != null)
            {
                Priteza.Geom3D.Point3D center = region.Surface.TransformTo3D(region.StartingPoint);
                p.Center = center;
                p.Normal = region.Surface.GetNormalAt(region.StartingPoint);
                p.Color = ColorSchema.TiledRegionStartingPointBorderIn3DColor;
                p.NumberSegments = 16;
                // The radius is worked out from the circle's 3D centre rather than the 2D starting
                // point, so it matches the distance the camera actually sees.
                p.Radius = CalculateCircleRadius(center, camPos);
                p.IsEnabled = true;
                p.IsVisibleBehindObjectsInSpace = true;
                p.IsPickable = false;
                p.ZOrder = 1f;
            }
            else
            {
                p.IsEnabled = false;
            }
        }
        /// <summary>
        /// Scales radius linearly with distance and clamps it to 8 through 80. For example, a
        /// distance of 7500 gives 35, 1000 gives about 4.7 and is raised to 8, and 30000 gives 140
        /// and is cut to 80.
        /// </summary>
        public static float CalculateCircleRadius(Priteza.Geom3D.Point3D point0, Priteza.Geom3D.Point3D point1)
        {
            var distance = (float)point0.Distance(point1);
            float factor = 0.0046666665f;
            var radius = factor * distance;
            if (radius > MaxRadius)
            {
                radius = 80;
            }
            else if (radius < MinCircleRadius)
            {
                return 8;
            }
            return radius;
        }

        /// <summary>
        /// Same scheme as the circle radius with a smaller factor and a lower floor of 5. A
        /// distance of 7500 gives 25, 900 gives 3 and is raised to 5, and 30000 gives 100 and is
        /// cut to 80.
        /// </summary>
        public static float CalculateMarkerRadius(Priteza.Geom3D.Point3D point0, Priteza.Geom3D.Point3D point1)
        {
            var distance = (float)point0.Distance(point1);
            float factor = 0.0033333334f;
            var radius = factor * distance;
            if (radius > MaxRadius)
            {
                radius = 80;
            }
            else if (radius < 5)
            {
                return 5;
            }
            return radius;
        }
        /// <summary>
        /// Sets up a tile label billboard placed three radii away from the 2D point, sized and
        /// font-scaled by distance to the camera. The billboard is left disabled, so the caller has
        /// to enable it to show the label.
        /// </summary>
        public static void ConfigureTileLabel(TiledRegion region, BillboardPrimitive billboard, Priteza.Geom2D.Point2D point, float radius, Priteza.Geom3D.Point3D camPos)
        {
            var normal = region.Surface.GetNormalAt(point);
            var shift = radius * 3;
            // The X offset is always +shift. The Y offset is negated when the surface normal has
            // no Z component, so on such surfaces the label moves down in surface coordinates
            // instead of up.
            var offset = new Vector2D(shift, (normal.Z == 0.0 ? -shift : shift));
            var labelPosition = region.Surface.TransformTo3D(point + offset);
            var camDist = (float)labelPosition.Distance(camPos);
            // Width and height grow linearly with camera distance and are truncated to whole
            // pixels. At a distance of 7500 the label is 112 by 139, and at 1000 it is 14 by 18,
            // which the minimums below raise to 24 by 27.
            var size = new Size((int)(camDist * 0.014933333732187748), (int)(camDist * 0.018533334136009216));
            if (size.Width < 24)
            {
                size.Width = 24;
            }
            if (size.Height < 27)
            {
                size.Height = 27;
            }
            // Font scale is distance times about 1/3000, clamped to 1 through 3. A distance of
            // 7500 gives 2.5, 1000 gives 1, and 15000 gives 3.
            var scale = 0.00033333333f * camDist;
            if (scale < 1)
            {
                scale = 1;
            }
            else if (scale > 3)
            {
                scale = 3;
            }
            billboard.Font = new Font(FontFamily.GenericSansSerif, 50);
            billboard.FontScale = scale;
            billboard.Width = size.Width;
            billboard.Height = size.Height;
            billboard.ForegroundColor = Color.Black;
            billboard.Position = labelPosition;
            billboard.IsEnabled = false;
            // Alpha is 0, so the background is fully transparent whatever its RGB channels, and
            // only the black text shows.
            billboard.BackgroundColor = Color.FromArgb(0, 0, 0, 255);
            billboard.BlendingMode = GuiBlendingMode.NormalStipple;
            billboard.ZOrder = 0.75f;
        }
        /// <summary>
        /// Bounds of the construction after its global matrix, enlarged by 1 so the highlight box
        /// encloses the object instead of touching its faces.
        /// </summary>
        private static BoundingBox CalculateConstructionBoundingBox(Construction construction)
        {
            Matrix4D transformMatrix = construction.GlobalMatrix;
            BoundingBox box = construction.GetBoundingBoxTransformed(transformMatrix);

            box.Enlarge(1);

            return box;
        }

        /// <summary>
        /// Collects the full area of every face of every construction into one mesh: planar faces
        /// on their global plane, curved faces part by part. It then emits a semitransparent fill
        /// plus dashed edge lines taken from the mesh. The zOrder argument is passed to
        /// BaseTool3D.EnlagreByNormals with the mesh and is not used as any primitive's ZOrder.
        /// </summary>
        private static List<GuiPrimitive> BuildConstructionHighlight(IEnumerable<Construction> constructions, float zOrder = 1)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            IndexedFaceSet nonEdgesGeometry = new IndexedFaceSet(false);

            foreach (Construction con in constructions)
            {
                foreach (ConstructionFace wallFace in con.AllFaces)
                {
                    // Faces whose main region has no full area are skipped. Faces on surfaces that
                    // are neither planar nor curved also add nothing, because neither branch below
                    // matches.
                    Area area = wallFace.Surface.MainRegion.FullArea;
                    if (area == null)
                        continue;
                    var surface = wallFace.Surface;
                    PlaneSurface plane = surface as PlaneSurface;
                    if (plane != null)
                    {
                        nonEdgesGeometry.AddShape(area, plane.GlobalPlane, false, 1.0);
                        continue;
                    }
                    CurvedSurface curvedSurface = surface as CurvedSurface;
                    if (curvedSurface != null)
                    {
                        // Curved faces are unrolled like regions: each part gets the strip from
                        // the running X offset, as tall as the face area's bounds, on its plane
                        // moved by the construction's global matrix.
                        double shiftX = 0.0f;
                        Rectangle2D rect = area.GetBounds();
                        foreach (var part in curvedSurface.Parts)
                        {
                            Area partArea = new Area(shiftX - 0.0f, rect.Y, part.RealLength + 0.0f, rect.Height);

                            Plane plane1 = part.CalculatePlane(curvedSurface, shiftX);
                            plane1.Transform(con.GlobalMatrix);
                            nonEdgesGeometry.AddShape(partArea, plane1, false, 1.0);
                            shiftX += part.RealLength;
                        }
                        continue;
                    }
                }
            }

            // This runs even when the mesh is empty, so the Coords check below is what stops an
            // empty fill primitive from being added.
            BaseTool3D.EnlagreByNormals(nonEdgesGeometry, zOrder);

            // The fill sits at ZOrder 0 in the transparent-objects pool and is hidden behind other
            // objects, so only the lines below show through occluders.
            if (nonEdgesGeometry.Coords.Count > 0)
            {
                var geometryPrimitive = new GeometryPrimitive
                {
                    Color = ColorSchema.ObjectIn3DSemitransparentColor,
                    Geometry = nonEdgesGeometry
                };
                geometryPrimitive.IsEnabled = true;
                geometryPrimitive.IsVisibleBehindObjectsInSpace = false;
                geometryPrimitive.Transform = IdentityTransform.Instance;
                geometryPrimitive.ZOrder = 0f;
                geometryPrimitive.Pool = GuiRenderPool.TransparentObjects;

                result.Add(geometryPrimitive);
            }

            // Edge lines come from BaseTool3D.CalculateEdgeLines on the same mesh used for the
            // fill, so they follow the shapes collected above.
            List<StreightLine3D> lines = BaseTool3D.CalculateEdgeLines(nonEdgesGeometry, 1.5607964f);

            if (lines.Count > 0)
            {
                // Each edge becomes two pieces, its first and last thirds, leaving the middle
                // third open. For a 30-long edge the pieces run from 0 to 10 and from 20 to 30,
                // which gives the dashed look.
                var crossedLines = new Priteza.Geom3D.StreightLine3D[lines.Count * 2];
                for (int i = 0; i < lines.Count; i++)
                {
                    Priteza.Geom3D.StreightLine3D line = lines[i];

                    double distance = line.P1.Distance(line.P2) / 3.0;
                    Priteza.Geom3D.Vector3D v = line.Vector;
                    v.Normalize();

                    crossedLines[i * 2] = new Priteza.Geom3D.StreightLine3D(line.P1, line.P1 + v * distance);
                    crossedLines[i * 2 + 1] = new Priteza.Geom3D.StreightLine3D(line.P1 + v * distance * 2.0, line.P2);
                }

                var coloredLinesPrimitive = new ColoredLines3DPrimitive();
                coloredLinesPrimitive.IsEnabled = true;
                coloredLinesPrimitive.Color = ColorSchema.ObjectIn3DColor;
                coloredLinesPrimitive.IsVisibleBehindObjectsInSpace = false;
                coloredLinesPrimitive.ZOrder = 0.75f;
                coloredLinesPrimitive.Lines.AddRange(crossedLines);

                result.Add(coloredLinesPrimitive);

                // The same dashed lines are added twice: opaque at ZOrder 0.75 hidden behind
                // objects, and semitransparent at 0.25 drawn behind objects, so covered edges
                // still show faintly.
                var semitransparentLinesPrimitive = new ColoredLines3DPrimitive();
                semitransparentLinesPrimitive.IsEnabled = true;
                semitransparentLinesPrimitive.Color = ColorSchema.ObjectIn3DSemitransparentColor;
                semitransparentLinesPrimitive.IsVisibleBehindObjectsInSpace = true;
                semitransparentLinesPrimitive.ZOrder = 0.25f;
                semitransparentLinesPrimitive.Lines.AddRange(crossedLines);

                result.Add(semitransparentLinesPrimitive);
            }

            return result;
        }

        /// <summary>
        /// One selection box per construction, each from CalculateConstructionBoundingBox and drawn
        /// in object colours.
        /// </summary>
        private static List<GuiPrimitive> BuildConstructionBoxes(Room room, IEnumerable<Construction> constructions)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            foreach (Construction con in constructions)
            {
                BoundingBox box = CalculateConstructionBoundingBox(con);

                result.AddRange(BuildSelectionBox(room, box, false));
            }

            return result;
        }

        /// <summary>
        /// Group boxes are built with isGroup false, so they use the object colours and not the
        /// group colours.
        /// </summary>
        private static List<GuiPrimitive> BuildGroupBoxes(Room room, IEnumerable<GroupObject> groups)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            foreach (GroupObject groupObject in groups)
            {
                BoundingBox box = CalculateGroupBoundingBox(groupObject);

                result.AddRange(BuildSelectionBox(room, box, false));
            }
            return result;
        }

        /// <summary>
        /// Group bounds enlarged by 1, matching the padding used for constructions and walls.
        /// </summary>
        private static BoundingBox CalculateGroupBoundingBox(GroupObject groupObject)
        {
            BoundingBox box = groupObject.CalculateBoundingBox();
            box.Enlarge(1);
            return box;
        }

        /// <summary>
        /// Each group is drawn as a fill plus two outline primitives in group colours. A group that
        /// is itself a billboard gets a billboard fill and no outlines.
        /// </summary>
        private static List<GuiPrimitive> BuildGroupHighlight(IEnumerable<GroupObject> groups)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            foreach (GroupObject groupObject in groups)
            {
                BoundingBox box = CalculateGroupBoundingBox(groupObject);

                result.AddRange(BuildBillboardOrBoxHighlight(box, ColorSchema.GroupIn3DSemitransparentColor, ColorSchema.GroupIn3DColor, ColorSchema.GroupIn3DSemitransparentColor, groupObject));
            }
            return result;
        }
        #endregion

        #region Highlight edge
        /// <summary>
        /// Returns false with null when the room has no edges at all. Rectangle boxes only the
        /// current or selected edges, while Fill passes every edge and leaves the filtering to
        /// BuildEdgeHighlight, because unselected overlap edges still get invisible pickable
        /// geometry.
        /// </summary>
        public static bool TryBuildEdgeHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Room room, out List<GuiPrimitive> result)
        {
            List<Edge> edges = new List<Edge>();
            edges.AddRange(room.EdgeManager.Edges);
            if (edges.Count <= 0)
            {
                result = null;
                return false;
            }
            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    result = BuildEdgeBoxes(room, edges.Where(e => e == room.EdgeManager.Edges.Current || room.EdgeManager.Edges.Selected.Contains(e)));
                    break;
                case HighlightSelectionStyles.Fill:
                    // BuildEdgeHighlight checks current and selected state against the current
                    // room's edge manager, not against this room's.
                    result = BuildEdgeHighlight(edges);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        /// <summary>
        /// Profiled edges get a box and outline only when current or selected. Non-profiled edges
        /// with an overlap always get a pickable box, transparent unless current or selected, so
        /// they can be clicked in the view. Edges with neither give nothing.
        /// </summary>
        private static List<GuiPrimitive> BuildEdgeHighlight(IEnumerable<Edge> edges)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            // The edge manager comes from Get.CurRoom, so every current and selected test in this
            // loop uses the globally current room.
            EdgeManager edgeManager = Get.CurRoom.EdgeManager;
            foreach (Edge edge in edges)
            {
                if (edge.Profile != null)
                {
                    if (edge == edgeManager.Edges.Current || edgeManager.Edges.Selected.Contains(edge))
                    {
                        // The box is oriented by the normal, taken at the surface origin, of the
                        // first surface shared by the edge's start and end.
                        Vector3D wallNormal = edge.Start.GetSurfaces().FirstOrDefault(s => edge.End.GetSurfaces().Contains(s)).GetNormalAt(Point2D.Zero);
                        // The box is twice the profile width plus 1 across. A profile width of 5
                        // gives 11, so the box slightly overhangs the profile on both sides.
                        double width = edge.Profile.EdgeObject.EWidth * 2 + 1;
                        Priteza.Geom3D.Objects3d.IndexedFaceSet gp = GeometryBuilder.BuildParallelepiped(edge.Start.Location, edge.End.Location, wallNormal, width);
                        result.Add(new GeometryPrimitive
                        {
                            Color = ColorSchema.ObjectIn3DSemitransparentColor,
                            Geometry = gp,
                            IsEnabled = true,
                            IsPickable = true,
                            AssociatedObject = edge,
                            IsVisibleBehindObjectsInSpace = edge != edgeManager.Edges.Current,
                            Pool = GuiRenderPool.TransparentObjects
                        });

                        // The outline lines have no ZOrder or visibility-behind setting here, so
                        // those keep the primitive's defaults.
                        List<StreightLine3D> lines = BaseTool3D.CalculateEdgeLines(gp, 1.5607964f);

                        var coloredLine3DPrimitive = new ColoredLines3DPrimitive
                        {
                            Color = ColorSchema.ObjectIn3DColor, 
                            IsEnabled = true
                        };
                        coloredLine3DPrimitive.Lines.AddRange(lines);

                        result.Add(coloredLine3DPrimitive);
                    }
                }
                else
                {
                    if (edge.Overlap != null)
                    {
                        Vector3D wallNormal = edge.Start.GetSurfaces().FirstOrDefault(s => edge.End.GetSurfaces().Contains(s)).GetNormalAt(Point2D.Zero);
                        // For overlap edges the width comes from AutoLeftDepth in the same way. A
                        // depth of 4 gives a box 9 across.
                        double width = edge.AutoLeftDepth * 2 + 1;
                        Priteza.Geom3D.Objects3d.IndexedFaceSet gp = GeometryBuilder.BuildParallelepiped(edge.Start.Location, edge.End.Location, wallNormal, width);
                        result.Add(new GeometryPrimitive
                        {
                            Color = (edge == edgeManager.Edges.Current || edgeManager.Edges.Selected.Contains(edge) ? ColorSchema.ObjectIn3DSemitransparentColor : Color.Transparent),
                            Geometry = gp,
                            IsEnabled = true,
                            IsPickable = true,
                            AssociatedObject = edge,
                            IsVisibleBehindObjectsInSpace = edge != edgeManager.Edges.Current,
                            Pool = GuiRenderPool.TransparentObjects
                        });
                        // The outline is added only for current or selected overlap edges. Other
                        // overlap edges keep just their transparent pickable box.
                        if (edge == edgeManager.Edges.Current || edgeManager.Edges.Selected.Contains(edge))
                        {
                            List<StreightLine3D> lines = BaseTool3D.CalculateEdgeLines(gp, 1.5607964f);
                            var coloredLine3DPrimitive = new ColoredLines3DPrimitive
                            {
                                Color = ColorSchema.ObjectIn3DColor, 
                                IsEnabled = true
                            };
                            coloredLine3DPrimitive.Lines.AddRange(lines);
                            result.Add(coloredLine3DPrimitive);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Boxes each edge it is given. Edges without a profile give a null box, which still goes
        /// to BuildSelectionBox, where BuildBoxEdges turns it into empty geometry.
        /// </summary>
        private static List<GuiPrimitive> BuildEdgeBoxes(Room room, IEnumerable<Edge> edges)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            foreach (Edge edge in edges)
            {
                BoundingBox box = CalculateEdgeBoundingBox(edge);
                result.AddRange(BuildSelectionBox(room, box, false));
            }
            return result;
        }

        /// <summary>
        /// Only profiled edges have an Object3D to measure. The box is its bounds enlarged by 1,
        /// with no further transform applied.
        /// </summary>
        private static BoundingBox CalculateEdgeBoundingBox(Edge edge)
        {
            if (edge.Profile != null)
            {
                BoundingBox box = edge.Profile.Object3D.CalculateBoundingBox();
                box.Enlarge(1);
                return box;
            }
            return null;
        }
        #endregion

        #region Highlight dormers
        /// <summary>
        /// Selected dormers take priority over the current one. With leaveGroupedObjects set,
        /// dormers in a group are left out in both cases, and invisible dormers are always left
        /// out.
        /// </summary>
        public static bool TryBuildRoofDormerHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Priteza.Datamodel.Architect.Level level, bool leaveGroupedObjects, out List<GuiPrimitive> result)
        {
            List<RoofDormer> dormers = new List<RoofDormer>();

            if (level.RoofDormers.Selected.Count > 0)
            {
                dormers.AddRange(
                    level.RoofDormers.Selected
                        .Where(i => i.Visible && (!leaveGroupedObjects || i.Group == null))
                );
            }
            else if (level.RoofDormers.Current != null && level.RoofDormers.Current.Visible)
            {
                if (leaveGroupedObjects == false || level.RoofDormers.Current.Group == null)
                {
                    dormers.Add(level.RoofDormers.Current);
                }
            }

            // Returns false with null when no dormer survives the filtering, so the caller can
            // tell that nothing was drawn.
            if (dormers.Count <= 0)
            {
                result = null;
                return false;
            }

            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    // Boxes are offset from the surfaces of the level's current room.
                    result = BuildDormerBoxes(level.CurrentRoom, dormers);
                    break;
                case HighlightSelectionStyles.Fill:
                    // The default amount of 1 is passed on to BaseTool3D.EnlagreByNormals.
                    result = BuildConstructionHighlight(dormers);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        private static List<GuiPrimitive> BuildDormerBoxes(Room room, IEnumerable<RoofDormer> dormers)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            foreach (RoofDormer dormer in dormers)
            {
                BoundingBox box = CalculateConstructionBoundingBox(dormer);

                result.AddRange(BuildSelectionBox(room, box, false));
            }

            return result;
        }
        #endregion

        #region Highlight wall bevel
        /// <summary>
        /// When the current wall's bevel exists but is not available, the wall's roof corner mural
        /// is highlighted instead. Otherwise the bevel must be available, visible and, when
        /// leaveGroupedObjects is set, not grouped.
        /// </summary>
        public static bool TryBuildRoofBevelHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Priteza.Datamodel.Architect.Level level, bool leaveGroupedObjects, out List<GuiPrimitive> result)
        {
            Wall wall = level.Walls.Current;
            // This check runs before the null and availability checks below, so an unavailable
            // bevel never reaches them and always goes to the corner mural path.
            if (wall != null && wall.RoofBevel != null && !wall.RoofBevel.IsAvailable)
            {
                return TryBuildRoofCornerMuralHighlight(viewHighlightSelectionStyle, level, leaveGroupedObjects, out result);
            }

            if (wall == null || wall.RoofBevel == null || !wall.RoofBevel.IsAvailable || !wall.RoofBevel.Visible || leaveGroupedObjects && wall.RoofBevel.Group != null)
            {
                result = null;
                return false;
            }

            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    result = BuildRoofBevelBoxes(level.CurrentRoom, wall.RoofBevel);
                    break;
                case HighlightSelectionStyles.Fill:
                    result = BuildConstructionHighlight(new List<RoofBevel>{wall.RoofBevel });
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        /// <summary>
        /// Gets the corner mural from the current wall and highlights it as a single construction.
        /// A missing, invisible or hidden mural gives false and null. leaveGroupedObjects is not
        /// consulted.
        /// </summary>
        public static bool TryBuildRoofCornerMuralHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Priteza.Datamodel.Architect.Level level, bool leaveGroupedObjects, out List<GuiPrimitive> result)
        {
            // Проверяем включен ли на нужной стене кровельный угловой мурал
            RoofCornerMural roofCornerMural = level.Walls.Current.GetCornerMural();

            if (roofCornerMural == null || roofCornerMural.Visible == false || roofCornerMural.Hidden)
            {
                result = null;
                return false;
            }

            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    result = BuildConstructionBoxes(level.CurrentRoom, new List<Construction> {roofCornerMural});
                    break;
                case HighlightSelectionStyles.Fill:
                    result = BuildConstructionHighlight(new List<Construction> { roofCornerMural });
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        /// <summary>
        /// A single box for the bevel, measured under its wall's global matrix.
        /// </summary>
        private static List<GuiPrimitive> BuildRoofBevelBoxes(Room room, RoofBevel bevel)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            BoundingBox box = CalculateRoofBevelBoundingBox(bevel);

            result.AddRange(BuildSelectionBox(room, box, false));
            return result;
        }

        /// <summary>
        /// The bevel is measured under its owning wall's global matrix from GetRoofBevelMatrix and
        /// enlarged by 1.
        /// </summary>
        private static BoundingBox CalculateRoofBevelBoundingBox(RoofBevel bevel)
        {
            Matrix4D transformMatrix = GetRoofBevelMatrix(bevel);
            BoundingBox box = bevel.GetBoundingBoxTransformed(transformMatrix);

            box.Enlarge(1);

            return box;
        }

        private static Matrix4D GetRoofBevelMatrix(RoofBevel bevel)
        {
            return bevel.Wall.GlobalMatrix;
        }
        #endregion

        #region Highlight aperture 
        /// <summary>
        /// Selected visible apertures take priority over the current aperture. leaveGroupedObjects
        /// filters only the front and back halves in Fill mode, so Rectangle boxes grouped
        /// apertures too.
        /// </summary>
        public static bool TryBuildApertureHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Priteza.Datamodel.Architect.Level level, bool leaveGroupedObjects, out List<GuiPrimitive> result)
        {
            List<Aperture> apertures = new List<Aperture>();

            if (level.Apertures.Selected.Count > 0)
            {
                apertures.AddRange(level.Apertures.Selected.Where(i => i.Visible));
            }
            else if (level.CurrentAperture != null && level.CurrentAperture.Visible)
            {
                apertures.Add(level.CurrentAperture);
            }

            if (apertures.Count <= 0)
            {
                result = null;
                return false;
            }

            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    // Rectangle boxes the whole aperture, measured under its owner's matrix.
                    result = BuildApertureBoxes(level.CurrentRoom, apertures);
                    break;
                case HighlightSelectionStyles.Fill:
                {
                    // Fill highlights the apertures' front and back halves as constructions.
                    // Missing halves are skipped and grouped ones are dropped when
                    // leaveGroupedObjects is set.
                    List<Construction> faces = new List<Construction>();

                    foreach (Aperture ap in apertures)
                    {
                        if (ap.FrontHalf != null)
                        {
                            if (leaveGroupedObjects == false || ap.FrontHalf.Group == null)
                            {
                                faces.Add(ap.FrontHalf);
                            }
                        }

                        if (ap.BackHalf != null)
                        {
                            if (leaveGroupedObjects == false || ap.BackHalf.Group == null)
                            {
                                faces.Add(ap.BackHalf);
                            }
                        }
                    }

                    // -30 is passed on to BaseTool3D.EnlagreByNormals. When every half was
                    // filtered out, the list is empty but the method still returns true.
                    result = BuildConstructionHighlight(faces, -30);
                }
                break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        /// <summary>
        /// One selection box per aperture, each measured under its owner's matrix.
        /// </summary>
        private static List<GuiPrimitive> BuildApertureBoxes(Room room, IEnumerable<Aperture> apertures)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            foreach (Aperture aperture in apertures)
            {
                BoundingBox box = CalculateApertureBoundingBox(aperture);

                result.AddRange(BuildSelectionBox(room, box, false));
            }

            return result;
        }

        /// <summary>
        /// A roof bevel owner is checked before a wall owner. Any other owner gives a
        /// default-constructed Matrix4D.
        /// </summary>
        private static Matrix4D GetApertureOwnerMatrix(Aperture aperture)
        {
            RoofBevel bevel = aperture.Owner as RoofBevel;
            if (bevel != null)
            {
                return bevel.GlobalMatrix;
            }
            Wall wall = aperture.Owner as Wall;
            if (wall != null)
            {
                return wall.GlobalMatrix;
            }

            return new Matrix4D();
        }

        /// <summary>
        /// The aperture is measured under its owner's global matrix and enlarged by 1.
        /// </summary>
        private static BoundingBox CalculateApertureBoundingBox(Aperture aperture)
        {
            Matrix4D afterMatrix = GetApertureOwnerMatrix(aperture);
            var box = aperture.CalculateBoundingBox(afterMatrix);

            box.Enlarge(1);

            return box;
        }
        #endregion

        #region highlight wall
        /// <summary>
        /// Highlights the walls behind the selected wall faces, or else the wall of the current
        /// face. Rectangle adds group boxes for grouped walls, and Fill passes 11 to
        /// BaseTool3D.EnlagreByNormals.
        /// </summary>
        public static bool TryBuildWallHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Room room, bool leaveGroupedObjects, out List<GuiPrimitive> result)
        {
            List<Wall> walls = new List<Wall>();

            // For selected faces, visibility is read from the face while the group test uses its
            // wall, and the wall's Hidden flag is not checked on this path.
            if (room.WallFaces.Selected.Count > 0)
            {
                // есть последовательное выделение стен
                walls.AddRange(room.WallFaces.Selected.Where(i => i.Visible && (!leaveGroupedObjects || ((WallFace)i).Wall.Group == null)).Select(i => ((WallFace)i).Wall));
            }
            else if (room.CurrentWallFace != null && room.CurrentWallFace.Wall != null && room.CurrentWallFace.Wall.Visible && !room.CurrentWallFace.Wall.Hidden)
            {
                // The current face's wall must exist, be visible and not be hidden before the
                // group filter applies.
                if (leaveGroupedObjects == false || (room.CurrentWallFace.Wall.Group == null))
                {
                    walls.Add(room.CurrentWallFace.Wall);
                }
            }

            if (walls.Count <= 0)
            {
                result = null;
                return false;
            }

            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Rectangle:
                    result = BuildWallBoxes(room, walls);
                    break;
                case HighlightSelectionStyles.Fill:
                    result = BuildConstructionHighlight(walls, 11);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        /// <summary>
        /// Each wall gets its own box. A grouped wall also gets a box around its whole group in
        /// group colours, so a wall inside a group shows both boxes.
        /// </summary>
        private static List<GuiPrimitive> BuildWallBoxes(Room room, IEnumerable<Wall> walls)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            foreach (Wall wall in walls)
            {
                BoundingBox box = CalculateWallBoundingBox(wall);

                result.AddRange(BuildSelectionBox(room, box, false));

                if (wall.Group != null)
                {
                    BoundingBox groupBox = CalculateGroupBoundingBox(wall.Group);
                    result.AddRange(BuildSelectionBox(room, groupBox, true));
                }
            }
            return result;
        }

        /// <summary>
        /// The wall is measured under the matrix from GetWallMatrix and enlarged by 1.
        /// </summary>
        private static BoundingBox CalculateWallBoundingBox(Wall wall)
        {
            Matrix4D transformMatrix = GetWallMatrix(wall);
            BoundingBox box = wall.GetBoundingBoxTransformed(transformMatrix);

            box.Enlarge(1);

            return box;
        }

        /// <summary>
        /// A wall missing either knot is measured under a default-constructed Matrix4D instead of
        /// its GlobalMatrix.
        /// </summary>
        private static Matrix4D GetWallMatrix(Wall wall)
        {
            if (wall.StartKnot == null || wall.EndKnot == null)
            {
                return new Matrix4D();
            }

            return wall.GlobalMatrix;
        }
        #endregion

        #region Highlight RoomObject
        /// <summary>
        /// Sorts the selected room objects, murals and groups into ungrouped items and root groups,
        /// and collects ignoreBoxes, the boxes of items picked individually inside a group.
        /// Rectangle boxes the groups and the ungrouped items. Fill draws all of them and adds
        /// outline boxes for the ignoreBoxes entries.
        /// </summary>
        public static bool TryBuildSelectedElementHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Room room, bool includeCurrentRoomObject, bool includeCurrentMural, out List<GuiPrimitive> result)
        {
            // ignoreBoxes is used only in Fill mode, where each entry gets a semitransparent and
            // an opaque outline box.
            List<BoundingBox> ignoreBoxes = new List<BoundingBox>();
            var selectedElements = room.GetSelectedElements();
            List<GroupObject> groups = new List<GroupObject>();

            // Only visible selected groups are considered. One that is also among the room's
            // selected elements contributes its own box to ignoreBoxes.
            if (room.GroupObjects.Selected.Count > 0)
            {
                foreach (GroupObject group in room.GroupObjects.Selected.Where(i => i.Visible))
                {
                    if (selectedElements.Any() && selectedElements.Contains(group))
                    {
                        ignoreBoxes.Add(CalculateGroupBoundingBox(group));
                    }

                    // Only groups with no Group of their own are collected. Each is replaced by
                    // its root parent group when there is one, and the Contains check avoids
                    // adding the same root twice.
                    if (group.Group == null)
                    {
                        GroupObject parentGroup = group.GetRootParentGroup();
                        if (parentGroup == null)
                        {
                            groups.Add(group);
                        }
                        else
                        {
                            if (!groups.Contains(parentGroup))
                            {
                                groups.Add(parentGroup);
                            }
                        }
                    }
                }
            }

            List<RoomObject> roomObjects = new List<RoomObject>();
            // Selected visible, non-hidden objects outside a group are highlighted on their own.
            // Grouped ones bring in their root group, and they add their own box when they are
            // selected elements or single-selected.
            if (room.RoomObjects.Selected.Count > 0)
            {
                foreach (RoomObject roomObject in room.RoomObjects.Selected.Where(i => i.Visible && !i.Hidden))
                {
                    // Root groups are compared by reference, so several objects from the same
                    // group add that group only once.
                    if (roomObject.Group == null)
                    {
                        roomObjects.Add(roomObject);
                    }
                    else
                    {
                        GroupObject parentGroup = roomObject.GetRootParentGroup();
                        if (!groups.Contains(parentGroup))
                        {
                            groups.Add(parentGroup);
                        }

                        if (selectedElements.Any() && selectedElements.Contains(roomObject))
                        {
                            ignoreBoxes.Add(CalculateRoomObjectBoundingBox(roomObject));
                        }
                        else
                        {
                            if (Util.IsRoomElementSingleSelection(roomObject))
                            {
                                ignoreBoxes.Add(CalculateRoomObjectBoundingBox(roomObject));
                            }
                        }
                    }
                }
            }
            else if (includeCurrentRoomObject)
            {
                // The current object is used only when nothing is selected and
                // includeCurrentRoomObject is set. A grouped current object adds its own box only
                // under single selection.
                RoomObject current = room.CurrentRoomObject;
                if (current != null && current.Visible && !current.Hidden)
                {
                    if (current.Group == null)
                    {
                        roomObjects.Add(current);
                    }
                    else
                    {
                        GroupObject parentGroup = current.GetRootParentGroup();
                        if (!groups.Contains(parentGroup))
                        {
                            groups.Add(parentGroup);
                        }

                        if (Util.IsRoomElementSingleSelection(current))
                        {
                            ignoreBoxes.Add(CalculateRoomObjectBoundingBox(current));
                        }
                    }
                }
            }

            // Murals are sorted the same way as room objects, but their boxes come from
            // CalculateConstructionBoundingBox, which applies the 1-unit padding.
            List<Mural> murals = new List<Mural>();
            if (room.Murals.Selected.Count > 0)
            {
                foreach (Mural mural in room.Murals.Selected.Where(i => i.Visible && !i.Hidden))
                {
                    if (mural.Group == null)
                    {
                        murals.Add(mural);
                    }
                    else
                    {
                        GroupObject parentGroup = mural.GetRootParentGroup();
                        if (!groups.Contains(parentGroup))
                        {
                            groups.Add(parentGroup);
                        }

                        if (selectedElements.Any() && selectedElements.Contains(mural))
                        {
                            ignoreBoxes.Add(CalculateConstructionBoundingBox(mural));
                        }
                        else
                        {
                            if (Util.IsRoomElementSingleSelection(mural))
                            {
                                ignoreBoxes.Add(CalculateConstructionBoundingBox(mural));
                            }
                        }
                    }
                }
            }
            else if (includeCurrentMural)
            {
                Mural mural = room.CurrentMural;
                if (mural != null && mural.Visible && !mural.Hidden)
                {
                    if (mural.Group == null)
                    {
                        murals.Add(mural);
                    }
                    else
                    {
                        GroupObject parentGroup = mural.GetRootParentGroup();
                        if (!groups.Contains(parentGroup))
                        {
                            groups.Add(parentGroup);
                        }

                        if (Util.IsRoomElementSingleSelection(mural))
                        {
                            ignoreBoxes.Add(CalculateConstructionBoundingBox(mural));
                        }
                    }
                }
            }

            // If no individually picked item was found, the single-selection subgroup, when there
            // is one, supplies the only ignoreBoxes entry.
            if (ignoreBoxes.Count <= 0)
            {
                GroupObject g;
                if (Util.TryGetSingleSelectionSubgroup(out g))
                {
                    ignoreBoxes.Add(CalculateGroupBoundingBox(g));
                }
            }

            // Returns false with null only when there are no groups, objects or murals.
            // ignoreBoxes entries alone do not count.
            if (groups.Count <= 0 && roomObjects.Count <= 0 && murals.Count <= 0)
            {
                result = null;
                return false;
            }

            result = new List<GuiPrimitive>();
            switch (viewHighlightSelectionStyle)
            {
                // Rectangle ignores ignoreBoxes and draws one selection box per group, per
                // ungrouped object and per ungrouped mural.
                case HighlightSelectionStyles.Rectangle:
                    if (groups.Count > 0)
                    {
                        result.AddRange(BuildGroupBoxes(room, groups));
                    }
                    if (roomObjects.Count > 0)
                    {
                        result.AddRange(BuildRoomObjectBoxes(room, roomObjects));
                    }
                    if (murals.Count > 0)
                    {
                        result.AddRange(BuildConstructionBoxes(room, murals));
                    }
                    break;
                case HighlightSelectionStyles.Fill:
                    if (groups.Count > 0)
                    {
                        result.AddRange(BuildGroupHighlight(groups));
                    }
                    if (roomObjects.Count > 0)
                    {
                        result.AddRange(BuildRoomObjectsHighlight(roomObjects));
                    }
                    if (murals.Count > 0)
                    {
                        // Ungrouped murals pass 6 to BaseTool3D.EnlagreByNormals in their
                        // construction highlight.
                        result.AddRange(BuildConstructionHighlight(murals, 6));
                    }
                    if (ignoreBoxes.Count > 0)
                    {
                        foreach (BoundingBox ignoreBox in ignoreBoxes)
                        {
                            result.AddRange(BuildBoundingBoxHighlight(ignoreBox, ColorSchema.ObjectIn3DSemitransparentColor, ColorSchema.ObjectIn3DColor, ColorSchema.ObjectIn3DSemitransparentColor, null));
                        }
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("style");
            }

            return true;
        }

        /// <summary>
        /// Only Fill produces anything: the wheelchair-access areas of every room object, merged
        /// into one double-sided mesh on the plane through the origin spanned by the X and Y axes.
        /// Border and Rectangle return false with null.
        /// </summary>
        public static bool TryBuildWheelchairAccessHighlight(HighlightSelectionStyles viewHighlightSelectionStyle, Room room, out List<GuiPrimitive> result)
        {
            switch (viewHighlightSelectionStyle)
            {
                case HighlightSelectionStyles.Border:
                case HighlightSelectionStyles.Rectangle:

                    result = null;
                    return false;
                case HighlightSelectionStyles.Fill:
                {
                    IndexedFaceSet geometry = new IndexedFaceSet(false, false);
                    foreach (RoomObject ro in room.RoomObjects)
                    {
                        // Every room object contributes, selected or not. Visible and Hidden flags
                        // are not checked.
                        Area area = SanitarySizeHelper.GetWheelchairAccessArea(ro);
                        geometry.AddShape(area, new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), false, 1);
                    }

                    if (geometry.Coords.Count > 0)
                    {
                        // The mesh is made double-sided so the areas stay visible from below, and
                        // it is drawn at ZOrder 0.75 even behind other objects.
                        geometry.MakeDoubleside();
                        var geometryPrimitive = new GeometryPrimitive
                        {
                            Color = ColorSchema.TransformObjectIn3DSemitransparentColor,
                            Geometry = geometry
                        };
                        geometryPrimitive.IsEnabled = true;
                        geometryPrimitive.IsVisibleBehindObjectsInSpace = true;
                        geometryPrimitive.Transform = IdentityTransform.Instance;
                        geometryPrimitive.ZOrder = 0.75f;

                        result = new List<GuiPrimitive> { geometryPrimitive };
                        return true;
                    }

                    result = null;
                    return false;
                }
                default:
                    throw new ArgumentOutOfRangeException("style");
            }
        }

        /// <summary>
        /// Each room object gets a fill plus two outline boxes, or just a billboard fill when the
        /// object is a Billboard.
        /// </summary>
        private static List<GuiPrimitive> BuildRoomObjectsHighlight(IEnumerable<RoomObject> r)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();
            foreach (RoomObject roomObject in r)
            {
                BoundingBox box = CalculateRoomObjectBoundingBox(roomObject);
                result.AddRange(BuildBillboardOrBoxHighlight(box, ColorSchema.ObjectIn3DSemitransparentColor, ColorSchema.ObjectIn3DColor, ColorSchema.ObjectIn3DSemitransparentColor, roomObject));
            }
            return result;
        }

        /// <summary>
        /// One selection box per room object, offset from the room's surfaces.
        /// </summary>
        private static List<GuiPrimitive> BuildRoomObjectBoxes(Room room, IEnumerable<RoomObject> r)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>();

            foreach (RoomObject roomObject in r)
            {
                BoundingBox box = CalculateRoomObjectBoundingBox(roomObject);

                result.AddRange(BuildSelectionBox(room, box, false));
            }
            return result;
        }

        /// <summary>
        /// The object's 3D model is measured under its global transform. Unlike the other
        /// Calculate… helpers, this box is not enlarged.
        /// </summary>
        private static BoundingBox CalculateRoomObjectBoundingBox(RoomObject roomObject)
        {
            ITransform3D transformMatrix = roomObject.GlobalMatrix;
            return roomObject.Object3D.CalculateBoundingBox(transformMatrix);
        }

        /// <summary>
        /// Single-object form of BuildRoomObjectsHighlight, with the same colours and box.
        /// </summary>
        public static List<GuiPrimitive> BuildRoomObjectHighlight(RoomObject roomObject)
        {
            return BuildBillboardOrBoxHighlight(CalculateRoomObjectBoundingBox(roomObject), ColorSchema.ObjectIn3DSemitransparentColor, ColorSchema.ObjectIn3DColor, ColorSchema.ObjectIn3DSemitransparentColor, roomObject);
        }
        #endregion

        #region Highlight mural
        /// <summary>
        /// A mural highlight with 1 passed to BaseTool3D.EnlagreByNormals.
        /// </summary>
        public static List<GuiPrimitive> BuildMuralPrimitives(Mural mural)
        {
            return BuildConstructionHighlight(new List<Construction> { mural }, 1);
        }
        #endregion

        #region Highlight region
        /// <summary>
        /// Only visible regions are drawn. Any other region kind gives an empty list, not null.
        /// </summary>
        public static List<GuiPrimitive> BuildRegionHighlight(Region region)
        {
            VisibleRegion vr = region as VisibleRegion;
            if (vr != null)
            {
                // The region is treated as selected with only the selection outline switched on,
                // so there are no tile borders, fills, thickness shift or technical fill.
                return BuildVisibleRegionPrimitives(vr, true, true, false, false, false, false, false, false);
            }
            return new List<GuiPrimitive>();
        }
        #endregion

        #region Highlight Aperture
        /// <summary>
        /// Both halves are highlighted whenever they exist, with no visibility or group filtering,
        /// and -30 is passed to BaseTool3D.EnlagreByNormals.
        /// </summary>
        public static List<GuiPrimitive> BuildApertureHighlight(Aperture aperture)
        {
            List<Construction> items = new List<Construction>();

            if (aperture.FrontHalf != null)
            {
                items.Add(aperture.FrontHalf);
            }
            if (aperture.BackHalf != null)
            {
                items.Add(aperture.BackHalf);
            }

            return BuildConstructionHighlight(items, -30f);
        }
        #endregion

        /// <summary>
        /// Two outline boxes around the same bounds: a semitransparent one at ZOrder 0.25 drawn
        /// behind objects and an opaque one at 0.5 hidden behind them, so covered parts of the box
        /// still show faintly.
        /// </summary>
        public static List<GuiPrimitive> BuildBoundingBoxHighlight(BoundingBox box, Color ignoreColor, Color observeColor, Color semitransparentColor, AbstractChild child)
        {
            return new List<GuiPrimitive>
            {
                CreateBoundingBoxPrimitive(box, semitransparentColor, child, true, 0.25f),
                CreateBoundingBoxPrimitive(box, observeColor, child, false, 0.5f)
            };
        }

        /// <summary>
        /// The fill comes first in ignoreColor at ZOrder 0. Billboards get only that fill, because
        /// CreateFillPrimitive already produces a flat billboard primitive for them.
        /// </summary>
        public static List<GuiPrimitive> BuildBillboardOrBoxHighlight(BoundingBox box, Color ignoreColor, Color observeColor, Color semitransparentColor, AbstractChild child)
        {
            List<GuiPrimitive> result = new List<GuiPrimitive>
            {
                CreateFillPrimitive(box, child, ignoreColor, 0)
            };

            if (!(child is Billboard))
            {
                result.Add(CreateBoundingBoxPrimitive(box, semitransparentColor, child, true, 0.25f));
                result.Add(CreateBoundingBoxPrimitive(box, observeColor, child, false, 0.5f));
            }

            return result;
        }

        /// <summary>
        /// A billboard child becomes a BillboardPrimitive at its connector location. Any other
        /// child, or a null child, becomes a solid box over the given bounds.
        /// </summary>
        private static GuiPrimitive CreateFillPrimitive(BoundingBox box, AbstractChild child, Color color, float zOrder)
        {
            Billboard bb = child as Billboard;
            if (bb != null)
            {
                BillboardPrimitive billboard = new BillboardPrimitive { IsEnabled = true };
                billboard.Width = (int)bb.Height;
                billboard.Height = (int)bb.Width;
                billboard.RotationAxis = bb.RotationAxis;
                // The billboard is raised from the connector by half the box height, so it sits at
                // the vertical centre of the bounds.
                billboard.Position = new Point3D(bb.GlobalConnector.Location.X, bb.GlobalConnector.Location.Y, bb.GlobalConnector.Location.Z + (box.SizeZ / 2));
                billboard.BackgroundColor = color;
                billboard.ForegroundColor = color;
                billboard.AssociatedObject = child;
                billboard.ZOrder = zOrder;
                billboard.BlendingMode = GuiBlendingMode.NormalStipple;
                billboard.Pool = GuiRenderPool.TransparentObjects;
                // The texture is attached only in the PhotoAndVector rendering mode. The settings
                // object may be null, which counts as not that mode.
                if (Get.PritezaSettings.CurrentUserSettings?.RenderingMode == RenderingModes.PhotoAndVector)
                {
                    MemoryTextureSource mts = GetBillboardTexture(color);
                    billboard.BackgroundTexture = mts;
                }
                return billboard;
            }

            // The box geometry is drawn in the transparent-objects pool and hidden behind other
            // objects. Every item in the child's tree is listed as unoccludable, so the child's
            // own parts do not hide its highlight.
            var geometry = GeometryBuilder.BuildBox(box, false, true);
            return new GeometryPrimitive
            {
                IsEnabled = true,
                AssociatedObject = child,
                Color = color,
                Geometry = geometry,
                IsVisibleBehindObjectsInSpace = false,
                UnoccludableAssociatedObjects = child == null ? null : child.GetAllItemsInTree().ToArray(),
                Pool = GuiRenderPool.TransparentObjects,
                ZOrder = zOrder
            };
        }

        /// <summary>
        /// Builds a 10×10 bitmap filled with the colour, sets its opacity to 0.5 and wraps it as
        /// PNG data in a MemoryTextureSource.
        /// </summary>
        private static MemoryTextureSource GetBillboardTexture(Color c)
        {
            // Only the first call's colour is ever used: later calls return the cached texture
            // whatever colour they pass.
            if (cachedTexture == null)
            {
                var b = new Bitmap(10, 10);
                using (var g = Graphics.FromImage(b))
                {
                    using (var sb = new SolidBrush(c))
                    {
                        g.FillRectangle(sb, 0, 0, 10, 10);
                    }
                }
                Priteza.Framework.Util.ImageUtil.ChangeOpacity(b, 0.5f);

                cachedTexture = new MemoryTextureSource(Priteza.Framework.Util.ImageUtil.GetMemoryStreamFromImage(b, ImageFormat.Png));
            }

            return cachedTexture;
        }

        #region Helpers
        /// <summary>
        /// Bundles the bounds, colour, behind-objects visibility, associated object and ZOrder into
        /// one enabled BoundingBoxPrimitive.
        /// </summary>
        private static BoundingBoxPrimitive CreateBoundingBoxPrimitive(Priteza.Geom3D.Objects3d.BoundingBox box, Color color, AbstractChild child, bool isVisibleBehindObjectsInSpace, float zOrder)
        {
            var boundingBoxPrimitive = new BoundingBoxPrimitive
            {
                BoundingBox = box,
                Color = color,
                IsVisibleBehindObjectsInSpace = isVisibleBehindObjectsInSpace
            };

            boundingBoxPrimitive.IsEnabled = true;
            boundingBoxPrimitive.AssociatedObject = child;
            boundingBoxPrimitive.ZOrder = zOrder;

            return boundingBoxPrimitive;
        }

        /// <summary>
        /// Builds a solid box and its edge geometry in one colour, group colours when isGroup is
        /// set, with both hidden behind other objects. The edges are pushed off the room's surfaces
        /// so they do not sink into walls the box touches.
        /// </summary>
        private static List<GuiPrimitive> BuildSelectionBox(Room room, BoundingBox box, bool isGroup)
        {
            Color boxColor = isGroup ? ColorSchema.GroupIn3DColor : ColorSchema.ObjectIn3DColor;
            var boxPrimitive = new GeometryPrimitive
            {
                IsEnabled = true,
                Color = boxColor,
                Geometry = GeometryBuilder.BuildBox(box, false, false),
                IsVisibleBehindObjectsInSpace = false
            };

            Material mat = new Material(isGroup ? ColorSchema.SelectedGroupColor : ColorSchema.SelectedObjectColor);
            mat.SetParameter("Ambient", 1f);
            mat.SetParameter("Emissive", 1f);

            // The edge geometry comes from BuildBoxEdges with this room, so a null room leaves the
            // corners where they are.
            var linesPrimitive = new GeometryPrimitive
            {
                IsEnabled = true,
                Color = boxColor,
                Geometry = BuildBoxEdges(room, box),
                IsVisibleBehindObjectsInSpace = false
            };

            return new List<GuiPrimitive> { boxPrimitive, linesPrimitive };
        }

        /// <summary>
        /// Builds the 12 box edges as line geometry: four around the MinY face, four around the
        /// MaxY face, and four joining the two faces along Y. Each corner is passed through
        /// OffsetFromSurfaces before the line is made. A null box gives empty geometry.
        /// </summary>
        private static IndexedFaceSet BuildBoxEdges(Room room, BoundingBox box)
        {
            if (box == null)
            {
                return new IndexedFaceSet();
            }

            var edges = new IndexedFaceSet(false, false);
            Matrix4D identity = new Matrix4D();

            // Each corner is offset separately for each line it belongs to, so the same corner is
            // computed three times with the same result.
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MinY, box.MaxZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MinY, box.MaxZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MinY, box.MaxZ), identity), OffsetFromSurfaces(room, new Point3D(box.MinX, box.MinY, box.MinZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MinY, box.MinZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MinY, box.MinZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MinY, box.MinZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MinY, box.MaxZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MaxY, box.MaxZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MaxY, box.MaxZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MaxY, box.MaxZ), identity), OffsetFromSurfaces(room, new Point3D(box.MinX, box.MaxY, box.MinZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MaxY, box.MinZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MaxY, box.MinZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MaxY, box.MinZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MaxY, box.MaxZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MinY, box.MinZ), identity), OffsetFromSurfaces(room, new Point3D(box.MinX, box.MaxY, box.MinZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MinY, box.MinZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MaxY, box.MinZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MinX, box.MinY, box.MaxZ), identity), OffsetFromSurfaces(room, new Point3D(box.MinX, box.MaxY, box.MaxZ), identity), 3, true).Geometry);
            edges.Add(new Priteza.Geom3D.Objects3d.Line3DEntity(OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MinY, box.MaxZ), identity), OffsetFromSurfaces(room, new Point3D(box.MaxX, box.MaxY, box.MaxZ), identity), 3, true).Geometry);
            edges.ApplyTransform(identity);
            return edges;
        }

        /// <summary>
        /// Moves a point that lies on one of the room's surfaces out along that surface's normal by
        /// the surface thickness plus 3. A point on a surface 10 thick moves 13. The first matching
        /// surface wins, and a point on no surface, or a null room, comes back unchanged.
        /// </summary>
        private static Point3D OffsetFromSurfaces(Room room, Point3D vertex, Matrix4D matrix)
        {
            if (room == null) return vertex;
            var newVertex = matrix.Transform(vertex);
            foreach (var surface in room.AllSurfaces)
            {
                // The point is projected into the surface's 2D space and mapped back to 3D. The
                // distance between the two shows whether the point lies on the surface.
                Point2D tilePoint = surface.Project(newVertex);

                var tileVertex = surface.TransformTo3D(tilePoint);
                // The test compares squared distance with 1, so the point must lie within 1 unit
                // of the surface to count.
                if (newVertex.DistanceSqr(tileVertex) < 1.0d)
                {
                    var plane = surface.GetPlaneAt(tilePoint);

                    var thickness = surface.GetThickness(tilePoint, false);
                    thickness += 3;

                    var updatedVertex = newVertex + plane.Normal * thickness;

                    // The offset point goes back through the matrix's inverse, so the caller gets
                    // it in the same space as the input vertex.
                    return matrix.Inverse.Transform(updatedVertex);
                }
            }
            return vertex;
        }
        #endregion
    }
}
