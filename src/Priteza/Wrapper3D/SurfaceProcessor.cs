/*
 * Turns a surface's regions into triangle meshes and passes each one, with its material and the
 * region or tile it came from, to a callback. Process cuts child regions and tiles out of each
 * region's area. Tiles get their own meshes, raised by their thickness when 3D tiles or bumped
 * borders are on, and the remainder gets the region's material, darkened when tiles stand out.
 * BuildGeometry lays an area on the surface's plane or on a curved surface's parts, and when
 * UseTessellation is on, as it starts, Tessellate splits long triangles.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Wrapper3D
{
    public class SurfaceProcessor
    {
        private const double Flatness = 1.0;
        /// <summary>
        /// The longest triangle edge Split leaves, compared squared against 160000.
        /// </summary>
        private const double MaxEdge = 400;

        public SurfaceProcessor()
        {
            UseTessellation = true;
        }

        public bool UseTessellation { get; set; }

        public void Process(Surface surface, Material defaultMaterial, Action<IndexedFaceSet, Material, object> add)
        {
            foreach (Region region in surface.MainRegion.RegionsInHiererhy)
            {
                // Subtract changes free in place, so region.Area is cloned first.
                Area free = region.Area.Clone();
                foreach (Region child in region.Regions)
                {
                    free.Subtract(child.FullArea);
                }
                TiledRegion tiled = region as TiledRegion;
                bool use3DTiles = Get.PritezaSettings.Use3DTiles;
                if (tiled != null)
                {
                    bool bumped = Get.PritezaSettings.UseBumpedBorders && tiled.ParentRegion is FreeBorderRegion;
                    foreach (TileRegion tile in tiled.TileRegions)
                    {
                        free.Subtract(tile.Area);
                        double thickness = tile.Tile?.Thickness ?? 0;
                        // Each flag that is on adds the thickness: 8 with both flags on gives 16,
                        // with one on gives 8. A tile without Tile data gets 0 and the default
                        // material.
                        Add(add, surface, tile.Area, tile.Tile?.Material ?? defaultMaterial, tile, (use3DTiles ? thickness : 0) + (bumped ? thickness : 0));
                    }
                }
                Material material = (region as VisibleRegion)?.Material ?? defaultMaterial;
                // The remainder stays at offset 0 and, with 3D tiles on, takes the joint colour.
                Add(add, surface, free, tiled != null && use3DTiles ? JointMaterial(material) : material, region, 0);
            }
        }

        // The triangles of area laid on surface (facing its visible side), offset mm out of it.
        private IndexedFaceSet BuildGeometry(Surface surface, Area area, double offset)
        {
            IndexedFaceSet geometry = new IndexedFaceSet(false, false);
            CurvedSurface curved = surface as CurvedSurface;
            if (curved == null)
            {
                geometry.AddShape(area, Shifted(surface.GetPlaneAt(Point2D.Zero), offset), false, Flatness);
            }
            else
            {
                // A curved area is cut into one strip per part, RealLength wide from x 0, each
                // laid on the plane at its part's middle: parts 100 and 50 give strips 0..100 and
                // 100..150 on planes at x 50 and 125.
                Rectangle2D bounds = area.GetBounds();
                double shiftX = 0;
                foreach (CurvedSurfacePart part in curved.Parts)
                {
                    Area partArea = new Area(shiftX, bounds.MinY, part.RealLength, bounds.Height);
                    partArea.Intersect(area);
                    if (!partArea.IsEmpty())
                    {
                        geometry.AddShape(partArea, Shifted(curved.GetPlaneAt(new Point2D(shiftX + part.RealLength / 2, 0)), offset), false, Flatness);
                    }
                    shiftX += part.RealLength;
                }
            }
            return UseTessellation ? Tessellate(geometry) : geometry;
        }

        private static Plane Shifted(Plane plane, double offset)
        {
            Plane shifted = plane.Clone();
            shifted.Shift(offset);
            return shifted;
        }

        /// <summary>
        /// Skips null or empty areas and meshes with no indexes.
        /// </summary>
        private void Add(Action<IndexedFaceSet, Material, object> add, Surface surface, Area area, Material material, object pickObject, double offset)
        {
            if (area == null || area.IsEmpty())
            {
                return;
            }
            IndexedFaceSet geometry = BuildGeometry(surface, area, offset);
            if (geometry.Indexes.Count > 0)
            {
                add(geometry, material, pickObject);
            }
        }

        /// <summary>
        /// Keeps alpha and takes each of red, green and blue times 3/4 in integer math: 200 becomes
        /// 150, 255 becomes 191.
        /// </summary>
        private static Material JointMaterial(Material tileMaterial)
        {
            Color c = tileMaterial.Color;
            return new Material(Color.FromArgb(c.A, c.R * 3 / 4, c.G * 3 / 4, c.B * 3 / 4));
        }

        /// <summary>
        /// Reads indexes three at a time, dropping one or two left over; the output vertices are
        /// not shared and have zero normals and texture points.
        /// </summary>
        private static IndexedFaceSet Tessellate(IndexedFaceSet geometry)
        {
            IndexedFaceSet result = new IndexedFaceSet(false, false);
            for (int i = 0; i + 2 < geometry.Indexes.Count; i += 3)
            {
                Split(result, geometry.GetPoint(geometry.Indexes[i]), geometry.GetPoint(geometry.Indexes[i + 1]), geometry.GetPoint(geometry.Indexes[i + 2]));
            }
            return result;
        }

        /// <summary>
        /// Halves the longest edge (ties go to ab, then bc) and recurses until every edge is at
        /// most MaxEdge; the halves keep a, b, c order, so facing is kept. For a (0,0,0), b
        /// (800,0,0), c (0,300,0), bc is longest at about 854, so it splits at (400,150,0).
        /// </summary>
        private static void Split(IndexedFaceSet target, Point3D a, Point3D b, Point3D c)
        {
            double ab = a.DistanceSqr(b), bc = b.DistanceSqr(c), ca = c.DistanceSqr(a);
            if (Math.Max(ab, Math.Max(bc, ca)) <= MaxEdge * MaxEdge)
            {
                int first = target.AddVertex(a, Vector3D.Zero, Point2D.Zero);
                target.AddVertex(b, Vector3D.Zero, Point2D.Zero);
                target.AddVertex(c, Vector3D.Zero, Point2D.Zero);
                target.AddTriangle(first, first + 1, first + 2);
            }
            else if (ab >= bc && ab >= ca)
            {
                Point3D m = a + (b - a) / 2;
                Split(target, a, m, c);
                Split(target, m, b, c);
            }
            else if (bc >= ca)
            {
                Point3D m = b + (c - b) / 2;
                Split(target, a, b, m);
                Split(target, a, m, c);
            }
            else
            {
                Point3D m = c + (a - c) / 2;
                Split(target, a, b, m);
                Split(target, m, b, c);
            }
        }

        // A normal map (x right, y up, z out of the tile; 128,128,255 is flat) of a tile of width × height mm drawn
        // into size pixels: its edges rounded with the radius chamfer, the slope scaled by strength; the joints (half
        // of joint at each side) and what lies outside shape (tile coordinates, y up) stay flat.
        public static Bitmap CreateNormalMapWithRoundChamferForTile(double width, double height, double chamfer, double strength, Size size, SizeF? joint, Area shape)
        {
            int w = Math.Max(1, size.Width), h = Math.Max(1, size.Height);
            double jointX = (joint?.Width ?? 0) / 2, jointY = (joint?.Height ?? 0) / 2;
            int flat = Color.FromArgb(128, 128, 255).ToArgb();
            int[] pixels = new int[w * h];
            for (int row = 0; row < h; row++)
            {
                for (int column = 0; column < w; column++)
                {
                    // The pixel centre in tile coordinates, with y flipped because row 0 is the
                    // bitmap's top.
                    double x = (column + 0.5) * width / w, y = height - (row + 0.5) * height / h;
                    // Distances to the edges inside the joint band; pixels in the joint come out
                    // negative and stay flat.
                    double left = x - jointX, right = width - jointX - x, bottom = y - jointY, top = height - jointY - y;
                    double distance = Math.Min(Math.Min(left, right), Math.Min(bottom, top));
                    int pixel = flat;
                    // A zero chamfer fails distance < chamfer, so nothing divides by it.
                    if (distance >= 0 && distance < chamfer && (shape == null || shape.Contains(new Point2D(x, y))))
                    {
                        // Chamfer 2, distance 0.5 and strength 1 give slope 0.75; the slope equals
                        // strength at the edge and falls to 0 at chamfer.
                        double slope = (chamfer - distance) / chamfer * strength;
                        // The nearest edge tilts the normal outward; at a corner tie both x and y
                        // tilt.
                        double nx = distance == left ? -slope : distance == right ? slope : 0;
                        double ny = distance == bottom ? -slope : distance == top ? slope : 0;
                        Vector3D n = new Vector3D(nx, ny, Math.Sqrt(Math.Max(0, 1 - slope * slope)));
                        n.Normalize();
                        // Components map from −1..1 to 0..255 with full alpha; an n.X of −0.6
                        // gives 51.
                        pixel = Color.FromArgb((int)((n.X + 1) * 127.5), (int)((n.Y + 1) * 127.5), (int)((n.Z + 1) * 127.5)).ToArgb();
                    }
                    pixels[row * w + column] = pixel;
                }
            }
            Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // Copies row by row because the stride may be wider than w pixels.
            for (int row = 0; row < h; row++)
            {
                Marshal.Copy(pixels, row * w, data.Scan0 + row * data.Stride, w);
            }
            bitmap.UnlockBits(data);
            return bitmap;
        }
    }
}
