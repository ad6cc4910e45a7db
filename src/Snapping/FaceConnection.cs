/*
 * Splits the bottom edge of one construction face into an ordered chain of segment connections for
 * snapping a placed object along that face. CreateConnections projects nearby room elements that
 * overlap the object in height onto that edge and merges overlapping spans. It then walks from the
 * edge start so that free gaps and element spans alternate, and it also gathers vertical tile
 * lines. ProjectPoint maps a 3D point onto the chain and asks the matching connection for a snap.
 * BuildGeometry assembles and caches highlight geometry plus socket markers, and connections clear
 * that cache through InvalidateCache.
 */
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Snapping {
    public sealed partial class FaceConnection : List<SegmentConnection> {
        public FaceConnection(RoomObjectBase lightObject, ConstructionFace face, bool shiftMode) {
            LightObject = lightObject;
            Face = face;
            ShiftMode = shiftMode;
            CreateConnections();
        }

        private RoomObjectBase LightObject { get; set; }

        internal ConstructionFace Face { get; set; }

        private Segment2D Segment { get; set; }

        private bool ShiftMode { get; set; }

        /// <summary>
        /// Vertical tile lines of the face, filtered and deduplicated, which SnapConnection reads
        /// when doing tile snapping.
        /// </summary>
        internal Line2DCollection TileSnapLines { get; private set; }

        private void CreateConnections() {
            Clear();
            // FullArea is preferred when present; an empty area leaves the list empty and Segment
            // unset, which makes ProjectPoint return NaN.
            var bounds = (Face.Surface.MainRegion.FullArea ?? Face.Surface.MainRegion.Area).GetBounds();
            if (bounds.IsEmpty())
                return;
            Segment = new Segment2D(new Point2D(bounds.MinX, bounds.MinY), new Point2D(bounds.MaxX, bounds.MinY));
            // Only elements closer to the face than the object's thickness are treated as
            // obstacles.
            var distH = LightObject.Thickness;
            var objects = (Face?.Room ?? Get.CurRoom).GetAllChildElements();
            // The object being moved, and every child of its subgroups when it is a group, is
            // removed so it never blocks itself.
            var movedRoomElement = LightObject.OriginalObject as RoomElement;
            if (movedRoomElement != null) {
                if (objects.Contains(movedRoomElement))
                    objects.Remove(movedRoomElement);
                if (movedRoomElement is GroupObject) {
                    var subChildren = (movedRoomElement as GroupObject).GetAllSubgroupsChildren();
                    objects.RemoveAll(i => subChildren.Contains(i));
                }
            }
            // The face's own construction and its group are excluded as well.
            if (objects.Contains(Face.Construction))
                objects.Remove(Face.Construction);
            if (Face.Construction.Group != null && objects.Contains(Face.Construction.Group)) {
                objects.Remove(Face.Construction.Group);
            }
            var lines = new Line2DCollection();
            foreach (var element in objects) {
                if (element is GroupObject)
                    continue;
                var boundingBox = GetBoundBoxForFaceProjection(element);
                if (GetMinimalDistanceToFace(boundingBox) >= distH)
                    continue;
                // Height overlap: the object spans ConnectorHeight - Height up to ConnectorHeight,
                // the element spans MountingHeight up to MountingHeight + Height, and the element
                // is kept when an endpoint of either span lies on the other. With ConnectorHeight
                // 200 and Height 200 the object spans 0..200, so an element at 150 with height 100
                // is kept.
                var hBase = LightObject.ConnectorHeight - LightObject.Height;
                var originLine = new Line2D(0, hBase, 0, hBase + LightObject.Height);
                var projectedLine = new Line2D(0, element.MountingHeight, 0, element.MountingHeight + element.Height);
                if (!originLine.IsPointBelongToLine(projectedLine.GetP1()) && !originLine.IsPointBelongToLine(projectedLine.GetP2()) && !projectedLine.IsPointBelongToLine(originLine.GetP1()) && !projectedLine.IsPointBelongToLine(originLine.GetP2()))
                    continue;
                var nearestLine = GetLineNearestByZFromOthers(element);
                lines.Add(nearestLine);
            }
            UnionLinesWithSameAngle(lines);
            // Walk from the edge start: take the span starting nearest the current point, add a
            // free gap up to it, add the span itself (chained in shift mode, plain otherwise),
            // then continue from its end. A 0..400 edge with one span 100..180 yields [0,100],
            // [100,180], [180,400].
            var cur = Segment.P1;
            while (lines.Count > 0) {
                var oNear = GetNearestLine(cur, lines);
                AddConnection(new SnapConnection(this, new Segment2D(cur, oNear.GetP1())));
                if (ShiftMode)
                    AddConnection(new ChainedConnection(this, new Segment2D(oNear)));
                else
                    AddConnection(new SnapConnection(this, new Segment2D(oNear)));
                cur = oNear.GetP2();
                lines.Remove(oNear);
            }
            AddConnection(new SnapConnection(this, new Segment2D(cur, Segment.P2)));
            CreateTileConnections();
        }

        /// <summary>
        /// Merges touching spans in place: when an endpoint of a later line lies on line i, line i
        /// becomes the segment between the two most distant of the four endpoints, the later line
        /// is removed, and i steps back so the widened line is checked again. For example 100..180
        /// and 150..260 become 100..260.
        /// </summary>
        private static void UnionLinesWithSameAngle(Line2DCollection lines) {
            for (var i = 0; i < lines.Count; i++) {
                Line2D lineToUnion = null;
                for (var j = i + 1; j < lines.Count; j++) {
                    var l1 = lines[i];
                    var l2 = lines[j];
                    if (l1.IsPointBelongToLine(l2.GetP1()) || l1.IsPointBelongToLine(l2.GetP2())) {
                        var pointses = new Point2DCollection();
                        pointses.Add(l1.GetP1());
                        pointses.Add(l1.GetP2());
                        pointses.Add(l2.GetP1());
                        pointses.Add(l2.GetP2());
                        Point2D pt1 = default, pt2 = default;
                        ShapeTools.SearchMostDistantPoints(pointses, ref pt1, ref pt2);
                        lineToUnion = new Line2D(pt1, pt2);
                        lines.RemoveAt(j);
                        break;
                    }
                }
                if (lineToUnion != null) {
                    lines[i].SetLine(lineToUnion);
                    i--;
                }
            }

        }

        /// <summary>
        /// Chooses by squared distance from cur to each line's start point; ties keep the earlier
        /// line, and an empty collection gives null.
        /// </summary>
        private Line2D GetNearestLine(Point2D cur, Line2DCollection lines) {
            var min = double.MaxValue;
            Line2D linec = null;
            foreach (var l in lines) {
                var lnew = cur.DistanceSqr(l.GetP1());
                if (lnew < min) {
                    min = lnew;
                    linec = l;
                }
            }
            return linec;
        }

        /// <summary>
        /// Projects the bounding box corners onto the surface and then onto the face's base line,
        /// taking the two most distant results as the span; fewer than two usable points give an
        /// empty Line2D.
        /// </summary>
        private Line2D GetLineNearestByZFromOthers(RoomElement element) {
            var boundingBox = GetBoundBoxForFaceProjection(element);
            //get projected points
            var surface = Face.Surface;
            var segmentGlobal = new StreightLine3D(new Point3D(Face.GlobalStartPoint, 0), new Point3D(Face.GlobalEndPoint, 0));
            var segment = Face.Surface.Project(segmentGlobal);
            var points = new Point2DCollection();
            foreach (var p in boundingBox.CornerPoints) {
                var pul = surface.Project(p);
                var pprl = segment.Project(pul);
                if (!pprl.IsNaN())
                    points.Add(pprl);
            }
            var pointsMost = points.GetMostDistantPoints();
            if (pointsMost.Count != 2)
                return new Line2D();
            var resLine = new Line2D(pointsMost[0], pointsMost[1]);
            // The span is flipped when it points against Segment, so its P1 is the end reached
            // first when walking the chain.
            if (Math.Abs(resLine.GetVector(true).GetAngle(Segment.GetNormalizedVector())) > 0.00001)
                resLine = new Line2D(pointsMost[1], pointsMost[0]);
            return resLine;
        }

        /// <summary>
        /// Only planar faces are measured; any other surface, or a box with no corner projecting
        /// inside the face area, yields double.MaxValue, which excludes the element in
        /// CreateConnections.
        /// </summary>
        private double GetMinimalDistanceToFace(BoundingBox boundingBox) {
            var plane = Face.Surface as PlaneSurface;
            if (plane == null)
                return double.MaxValue;
            var points = new List<Point3D>(new Point3DCollection());
            points.AddRange(boundingBox.CornerPoints);
            var min = double.MaxValue;
            foreach (var p in points) {
                var pr = plane.Project(p);
                if (!pr.IsNaN() && (Face.Surface.MainRegion.FullArea ?? Face.Surface.MainRegion.Area).Contains(pr)) {
                    var pr3 = plane.TransformTo3D(pr);
                    var th = pr3.Distance(p);
                    if (th < min)
                        min = th;
                }
            }
            return min;
        }

        private BoundingBox GetBoundBoxForFaceProjection(RoomElement element) {
            return element.GetBoundingBox();
        }

        private void CreateTileConnections() {
            // Get tiling lines
            var lines = new Line2DCollection();
            // The additional-snapping flag is on when the UI snap mode includes the Tiling bit.
            var useAdditionalSnapping = (Get.UIManager.SnapMode & SurfaceSnapMode.Tiling) == SurfaceSnapMode.Tiling;
            foreach (var tiledRegion in Face.Surface.MainRegion.RegionsInHiererhy.OfType<TiledRegion>()) {
                if (ReferenceEquals(tiledRegion, null) ||
                    tiledRegion.TileRegions.Count == 0 ||
                    tiledRegion.TilingSchema.Tiles.Count == 0)
                    continue;
                var tiledRegionSnapObjects = TileTools.GetTiledRegionSnapObjects(tiledRegion, new AffineTransform(), useAdditionalSnapping, true, false, true);
                lines.AddRange(tiledRegionSnapObjects.Lines);
            }
            for (var i = 0; i < lines.Count; i++) {
                // Only vertical lines of length 20 or more are kept; the index steps back after
                // each removal.
                if (!lines[i].IsVertical() || lines[i].Length < 20d) {
                    lines.RemoveAt(i);
                    i--;
                }
            }
            // A later line whose two endpoints both lie within squared distance 1 of line i, that
            // is closer than 1, counts as a duplicate and is removed.
            for (var i = 0; i < lines.Count - 1; i++) {
                var line1 = lines[i];
                for (var j = i + 1; j < lines.Count; j++) {
                    var d1 = line1.PtSegDistSq(lines[j].GetP1());
                    var d2 = line1.PtSegDistSq(lines[j].GetP2());
                    if (d1 < 1d && d2 < 1d) {
                        lines.RemoveAt(j);
                        j--;
                    }
                }
            }
            TileSnapLines = lines;
        }

        /// <summary>
        /// Projects the point into surface coordinates and onto Segment, giving NaN when it falls
        /// outside; the first connection whose segment holds the projection within 0.1 decides the
        /// snap.
        /// </summary>
        public Point2D ProjectPoint(Priteza.Geom3D.Point3D point, PlacementSettings settings) {
            if (Segment == null || Face == null || Face.Surface == null)
                return Point2D.NaN;
            var plocal = Face.Surface.Project(point);
            var pproj = Segment.Project(plocal);
            if (pproj.IsNaN())
                return Point2D.NaN;
            foreach (var connection in this) {
                var l = new Line2D(connection.Segment.P1, connection.Segment.P2);
                if (!RingTools.IsPointBelongToLine(l, pproj, 0.1))
                    continue;
                var l1 = pproj.DistanceSqr(l.GetP1());
                var l2 = pproj.DistanceSqr(l.GetP2());
                // The side is Left when the projection is nearer the connection start, so on a
                // 0..100 segment a point at 30 picks Left. That side's snap is returned if found,
                // then the other side's, then the unsnapped surface point when neither exists.
                CreatingMode mode = l1 < l2 ? CreatingMode.Left : CreatingMode.Right;
                var p1 = connection.FindSnapPoint(plocal, LightObject, CreatingMode.Left, settings);
                if (!p1.IsNaN() && mode == CreatingMode.Left)
                    return p1;
                var p2 = connection.FindSnapPoint(plocal, LightObject, CreatingMode.Right, settings);
                if (!p2.IsNaN() && mode == CreatingMode.Right)
                    return p2;
                if (p1.IsNaN() && p2.IsNaN())
                    return plocal;
                if (p1.IsNaN())
                    return p2;
                if (p2.IsNaN())
                    return p1;
                return RingTools.SelectNearestPoint(pproj, p1, p2);
            }
            return Point2D.NaN;
        }

        /// <summary>
        /// Neighbours follow list order, which is the order of the walk along the edge; an unknown
        /// connection or the last one gives null.
        /// </summary>
        public SegmentConnection GetNextConnection(SegmentConnection fc) {
            var index = IndexOf(fc);
            if (index < 0)
                return null;
            if (index == Count - 1)
                return null;
            return this[index + 1];
        }

        public SegmentConnection GetPreviousConnection(SegmentConnection fc) {
            var index = IndexOf(fc);
            if (index < 0)
                return null;
            if (index == 0)
                return null;
            return this[index - 1];
        }

        internal void InvalidateCache() {
            CachedGeometry = null;
        }

        private Object3D CachedGeometry { get; set; }

        /// <summary>
        /// Geometry is cached until InvalidateCache, which SnapConnection calls when its selected
        /// line or snapping position changes; connections returning null add nothing.
        /// </summary>
        public Object3D BuildGeometry(PlacementSettings settings) {
            if (CachedGeometry != null)
                return CachedGeometry;
            var group = new Object3DGroup();
            foreach (var connection in this) {
                var subGeometry = connection.BuildChildGeometry(settings);
                if (subGeometry != null)
                    group.Children.Add(subGeometry);
            }
            var gReach = GetReachSnap();
            if (gReach != null)
                group.Children.Add(gReach);
            CachedGeometry = group;
            return CachedGeometry;
        }

        /// <summary>
        /// Only a room object with a Pin gets markers: one 70 by 70 square per available socket in
        /// the room, set back 10 along the socket's Z axis; null when there are none.
        /// </summary>
        private Object3D GetReachSnap() {
            const double snapSize = 70d;
            var ro = LightObject.OriginalObject as RoomObject;
            if (ro == null)
                return null;
            if (ro.Pin == null)
                return null;
            var group = new Object3DGroup();
            var mat = new Material(Color.FromArgb(150, 0, 0));
            mat.SetParameter("Ambient", 1f);
            foreach (var s in ConnectorUtil.GetAvailableSockets(Face.Room, ro.Pin)) {
                var sc = new SocketConnector(s);
                var p = (sc.Matrix.Transform(sc.Location) - sc.OrtZ * 10);
                var xv = sc.OrtX;
                var yv = sc.OrtY;
                var p0 = p - xv * snapSize / 2 - yv * snapSize / 2;
                var p1 = p - xv * snapSize / 2 + yv * snapSize / 2;
                var p2 = p + xv * snapSize / 2 + yv * snapSize / 2;
                var p3 = p + xv * snapSize / 2 - yv * snapSize / 2;
                var r = new RectangleEntity(p0, p1, p2, p3, true);
                group.Children.Add(new MaterialObejct3D(mat, r.Geometry));
            }
            if (group.Children.Count <= 0)
                return null;
            return group;
        }
    }
}
