/*
 * Builds a 3D preview geometry for a material selection by branching on the runtime type of the
 * selection's associated object. Plain 3D objects, room objects and apertures are narrowed down to
 * the parts that carry the selected material. Regions and level bounds get a fixed-size mural
 * painted with the material, and tile regions get a mural sized to their tile. Edges return their
 * profile geometry. Countertop murals go to a dedicated builder. Null is returned when nothing
 * matches.
 */
using System;
using System.Linq;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Framework.Util;
using Priteza.Datamodel;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Regions.Tiling;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Framework.Materials.Selection;
using Priteza.Datamodel.Architect.Edges;
namespace App.Materials
{
    public static class SelectionGeometry
    {
        /// <summary>
        /// Branches are tested in order and the first match wins, so an object satisfying several
        /// type checks takes the earliest one. Null comes back for a null selection, a null
        /// associated object, or a type that none of the checks accept.
        /// </summary>
        public static Object3D GetSelectionGeometry(MaterialSelection ms)
        {
            if (ms == null || ms.AssociatedObject == null)
            {
                return null;
            }
            else if (ms.AssociatedObject is Object3D)
            {
                // The associated object itself is the tree that gets filtered by material.
                return GetMaterialObjectGeometry(ms.Material, ms.AssociatedObject, ms.SelectionType);
            }
            else if (ms.AssociatedObject is RoomObject)
            {
                return GetRoomObjectGeometry(ms.Material, ms.AssociatedObject, ms.SelectionType);
            }
            else if (ms.AssociatedObject is TransformableRoomObjectGeometry)
            {
                return GetTransformableRoomObjectGeometry(ms);
            }
            else if (ms.AssociatedObject is TileRegion)
            {
                // Tile regions are handled apart from the other region kinds, because the preview
                // is sized to the region's tile.
                return GetRoundedCornerTileGeometry(ms);
            }
            else if (ms.AssociatedObject is TexturedRegion || ms.AssociatedObject is TechnicalRegion)
            {
                // The material is passed as is here, whereas the TiledRegion and LevelBounds
                // branches first wrap it in a RegionMaterial.
                return GetRegionObjectPlaneGeometry(ms.Material, ms.AssociatedObject, ms.SelectionType);
            }
            else if (ms.AssociatedObject is TiledRegion)
            {
                return GetRegionObjectPlaneGeometry(ms);
            }
            else if (ms.AssociatedObject is StandardAperture)
            {
                return GetStandardApertureGeometry(ms);
            }
            else if (ms.AssociatedObject is ConstructiveAperture)
            {
                return GetConstructiveApertureGeometry(ms);
            }
            else if (ms.AssociatedObject is Edge)
            {
                return GetEdgeGeometry(ms);
            }
            else if (ms.AssociatedObject is CornerEdge)
            {
                return GetCornerEdgeGeometry(ms);
            }
            else if (ms.AssociatedObject is LevelBounds)
            {
                LevelBounds lb = (LevelBounds)ms.AssociatedObject;
                // Level bounds use their own Material rather than the selection's material.
                RegionMaterial ro = new RegionMaterial(lb.Material);
                return GetRegionObjectPlaneGeometry(ro, ms.AssociatedObject, ms.SelectionType);
            }
            else if (ms.AssociatedObject is TransformableGeometry)
            {
                // The geometry is returned as is, with no material filtering.
                return ((TransformableGeometry)ms.AssociatedObject).Geometry;
            }
            // Countertop murals are only reached after every type check above has failed.
            Priteza.Datamodel.Architect.Murals.CounterTopMural m = ms.AssociatedObject as Priteza.Datamodel.Architect.Murals.CounterTopMural;
            if (m != null)
            {
                // The countertop builder receives the fixed arguments 45.3 and 350 instead of
                // values taken from the selection.
                var ctg = Priteza.Geom3D.CountertopGeometryBuilder.CreateCountertopGeometry(m, 45.3, 350);

                // The result is wrapped with the mural's own material, not the selection's
                // material.
                var res = new Priteza.Geom3D.Objects3d.MaterialObejct3D(m.Material, ctg);

                return res;
            }
            else
                return null;
        }

        /// <summary>
        /// Rejects a null selection or a non-Edge object, then returns Clone() of the edge
        /// profile's Object3D. An edge without a profile throws NotImplementedException.
        /// </summary>
        private static Object3D GetEdgeGeometry(MaterialSelection selection)
        {
            if (selection == null)
            {
                throw new ArgumentNullException("selection");
            }
            if (!(selection.AssociatedObject is Edge))
            {
                throw new ArgumentException("Selection's associated object must be of type Priteza.Datamodel.Architect.Edges.Edge");
            }

            var edgeTransformble = selection.AssociatedObject as Edge;
            if (edgeTransformble.Profile != null)
            {
                return edgeTransformble.Profile.Object3D.Clone();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Same flow as GetEdgeGeometry, but for CornerEdge and its profile.
        /// </summary>
        private static Object3D GetCornerEdgeGeometry(MaterialSelection selection)
        {
            if (selection == null)
            {
                throw new ArgumentNullException("selection");
            }
            if (!(selection.AssociatedObject is CornerEdge))
            {
                throw new ArgumentException("Selection's associated object must be of type Priteza.Datamodel.Architect.Edges.Edge");
            }

            var cornerEdge = selection.AssociatedObject as CornerEdge;
            if (cornerEdge.Profile != null)
            {
                return cornerEdge.Profile.Object3D.Clone();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Wraps the selection's material in a RegionMaterial before delegating.
        /// </summary>
        private static Object3D GetRegionObjectPlaneGeometry(MaterialSelection selection)
        {
            return GetRegionObjectPlaneGeometry(new RegionMaterial(selection.Material), selection.AssociatedObject, selection.SelectionType);
        }

        /// <summary>
        /// Every region gets the same 200 by 200 by 10 StandardMural. The mural is placed in a
        /// GroupObject, given the material, and the group is converted by RoomElementConverter.
        /// </summary>
        private static Object3D GetRegionObjectPlaneGeometry(Material material, object associatedObject, MaterialSelectionType type)
        {
            // The `as` cast yields null when the material is not a RegionMaterial.
            RegionMaterial concreteRegionMaterial = material as RegionMaterial;

            Mural mural = new StandardMural() { Width = 200, Height = 200, Thickness = 10 };
            GroupObject r = new GroupObject();
            r.Add(mural);
            mural.SetUsedMaterial(concreteRegionMaterial);
            var obj = RoomElementConverter.GetGeometry(r);
            // The `as` cast returns null if the converter's result is not an Object3D.
            return obj as Object3D;
        }

        /// <summary>
        /// Builds one mural whose width, height and thickness come from the region's tile. Its
        /// surface is then covered with a SimpleSchema built from that tile.
        /// </summary>
        static Object3D GetRoundedCornerTileGeometry(MaterialSelection selection)
        {
            var associatedObject = selection.AssociatedObject as TileRegion;
            Tile tile = associatedObject.Tile;


            Mural mural = new StandardMural()
            {
                Width = tile.Width,
                Height = tile.Height,
                Thickness = tile.Thickness
            };

            GroupObject r = new GroupObject();
            r.Add(mural);

            TilingSchema tilingSchema = new SimpleSchema(tile);

            // Each material the schema reports as used is assigned the selection's material. This
            // happens before the schema is attached, so the converted tiles show the selected
            // material.
            foreach (var m in tilingSchema.GetUsedMaterials())
            {
                m.Assign(selection.Material);
            }

            mural.SetUsedMaterial(tilingSchema);
            var obj = RoomElementConverter.GetGeometry(r);
            return obj as Object3D;
        }

        /// <summary>
        /// Resolves the wrapper to its Parent and previews that room object with the selection's
        /// material.
        /// </summary>
        static Object3D GetTransformableRoomObjectGeometry(MaterialSelection selection)
        {
            TransformableRoomObjectGeometry trog = selection.AssociatedObject as TransformableRoomObjectGeometry;
            return GetRoomObjectGeometry(selection.Material, trog.Parent, selection.SelectionType);
        }



        /// <summary>
        /// Previews the room object's Object3D through the material filter.
        /// </summary>
        static Object3D GetRoomObjectGeometry(Material material, object associatedObject, MaterialSelectionType selectionType)
        {
            RoomObject ro = associatedObject as RoomObject;
            return GetMaterialObjectGeometry(material, ro.Object3D, selectionType);
        }

        /// <summary>
        /// ALL keeps only sub-objects whose Material is the very same instance as the given one.
        /// SELECTED keeps those that are Equals to it and then overwrites their Material with the
        /// given instance, so all matches share it. Any other selection type yields null. Matched
        /// objects are added to a new group, not copied.
        /// </summary>
        static Object3D GetMaterialObjectGeometry(Material material, object associatedObject, MaterialSelectionType selectionType)
        {
            Object3DGroup result;
            Object3D obj = associatedObject as Object3D;

            switch (selectionType)
            {
                case MaterialSelectionType.ALL:
                    result = new Object3DGroup();
                    foreach (MaterialObejct3D m3d in Util.GetMaterialObjects(obj).Where(i => ReferenceEquals(i.Material, material)))
                    {
                        result.Children.Add(m3d);
                    }
                    return result;
                case MaterialSelectionType.SELECTED:
                    result = new Object3DGroup();
                    foreach (MaterialObejct3D m3d in Util.GetMaterialObjects(obj).Where(i => i.Material.Equals(material)))
                    {
                        m3d.Material = material;
                        result.Children.Add(m3d);
                    }
                    return result;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A null aperture gives an empty group. Otherwise the aperture's Object3D and the non-null
        /// geometries of its transformable parts are grouped, then reduced with ALL. For example, a
        /// frame and a glass part with different materials leave only the part whose material is
        /// the selection's instance.
        /// </summary>
        static Object3D GetStandardApertureGeometry(MaterialSelection selection)
        {
            StandardAperture sa = selection.AssociatedObject as StandardAperture;
            if (sa == null)
            {
                return new Object3DGroup();
            }
            Object3DGroup res = new Object3DGroup();
            if (sa.Object3D != null)
            {
                res.Children.Add(sa.Object3D);
            }

            if (sa.TransformableParts.Count > 0)
            {
                foreach (var p in sa.TransformableParts)
                {
                    if (p.Geometry != null)
                    {
                        res.Children.Add(p.Geometry);
                    }
                }
            }

            return GetMaterialObjectGeometry(selection.Material, res, MaterialSelectionType.ALL);
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for a non-ConstructiveAperture. The main
        /// object and each part's geometry are grouped and then filtered with ALL.
        /// </summary>
        static Object3D GetConstructiveApertureGeometry(MaterialSelection selection)
        {
            ConstructiveAperture ca = (ConstructiveAperture)selection.AssociatedObject;
            Object3DGroup res = new Object3DGroup();
            res.Children.Add(ca.Object3D);
            foreach (TransformableGeometry p in ca.TransformableParts)
            {
                res.Children.Add(p.Geometry);
            }
            return GetMaterialObjectGeometry(selection.Material, res, MaterialSelectionType.ALL);
        }

        /// <summary>
        /// Sets HasUniqueMaterial only on room objects; any other object is left untouched.
        /// </summary>
        public static void MarkUniqueMaterial(object associatedObject)
        {
            if (associatedObject is RoomObject)
            {
                ((RoomObject)associatedObject).HasUniqueMaterial = true;
            }
        }
    }
}
