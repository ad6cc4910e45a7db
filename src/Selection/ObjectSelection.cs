/*
 * Turns a picked scene object into a typed selection target and then hands that target to the
 * matching selection routine. Each subclass of the generic base resolves the raw object in its
 * constructor. It tries casts in a fixed order and walks from regions, tile regions, geometry or
 * murals up to the owning element, storing the result in ObjectToSelect. Validate then acts on
 * that result, so callers construct first and validate afterwards. The multiselection flag is
 * fixed at construction and is passed on only to the selection calls that accept it.
 */
namespace Selection
{
    using Priteza.Framework;
    using Priteza.Framework.Command;
    using Priteza.Framework.UI;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Architect.Apertures;
    using Priteza.Datamodel.Architect.Murals;
    using Priteza.Geom3D.Objects3d;
    using Priteza.Datamodel.Document;
    using Priteza.Datamodel.Regions;

    /// <summary>
    /// Holds the resolved target and the multiselection flag shared by every subclass; the flag can
    /// be set only through this constructor.
    /// </summary>
    internal abstract class ObjectSelection<T> : IReadyCheck
    {
        protected ObjectSelection(bool multiselection)
        {
            this.Multiselection = multiselection;
        }

        /// <summary>
        /// Acts on the target resolved by the subclass constructor; each override checks the
        /// resolved value before selecting it, so an unmatched object leads to no selection of that
        /// target.
        /// </summary>
        public abstract void Validate();
        /// <summary>
        /// Stays at its default when the picked object matches none of the subclass's cases.
        /// </summary>
        protected internal T ObjectToSelect
        {
            get;
            set;
        }

        protected bool Multiselection
        {
            get;
            private set;
        }
    }

    internal sealed class ApertureSelection : ObjectSelection<Priteza.Datamodel.Architect.Apertures.Aperture>
    {
        /// <summary>
        /// Resolution order: an Aperture as is, then a sill mural via its sill aperture, then
        /// transformable geometry via its parent, and finally a region or tile region whose surface
        /// construction is a HalfAperture, via that half's parent.
        /// </summary>
        public ApertureSelection(object obj, bool multiselection) : base(multiselection)
        {
            Aperture item = obj as Aperture;
            if (item != null)
            {
                this.ObjectToSelect = item;
            }
            else
            {
                WindowSillMural mural = obj as WindowSillMural;
                if (mural != null)
                {
                    // The sill mural itself is not selected; the lookup result becomes the target.
                    item = ApertureDimensioner.FindSillAperture(mural);
                    this.ObjectToSelect = item;
                }
                else
                {
                    TransformableGeometry geom_ = obj as TransformableGeometry;
                    if (geom_ != null)
                    {
                        // The as-cast leaves the target null when the geometry's parent is not an
                        // aperture.
                        this.ObjectToSelect = (geom_.Parent as Aperture);
                    }
                    else
                    {
                        Priteza.Datamodel.Regions.Region fatherRegion = obj as Priteza.Datamodel.Regions.Region;
                        // A tile region is not handled as a Region here, so it is replaced by the
                        // region it tiles before its surface is inspected.
                        if ((fatherRegion == null) && (obj is TileRegion))
                        {
                            fatherRegion = ((TileRegion)obj).TiledRegion;
                        }
                        // Null-conditional access skips a missing region or a region with no
                        // surface, leaving the target null.
                        if (fatherRegion?.Surface != null)
                        {
                            HalfAperture construction = fatherRegion.Surface.Construction as HalfAperture;
                            if (construction != null)
                            {
                                this.ObjectToSelect = (construction.Parent as Aperture);
                            }
                        }
                    }
                }
            }
        }

        public override void Validate()
        {
            if (this.ObjectToSelect != null)
            {
                ApertureDimensioner.SelectAperture(this.ObjectToSelect, base.Multiselection);
            }
        }
    }

    internal sealed class EdgeSelection : ObjectSelection<Priteza.Datamodel.Architect.Edges.Edge>
    {
        public EdgeSelection(object obj, bool multiselection) : base(multiselection)
        {
            // Anything that is not an Edge leaves the target null.
            this.ObjectToSelect = obj as Priteza.Datamodel.Architect.Edges.Edge;
        }

        public override void Validate()
        {
            if (this.ObjectToSelect != null)
            {
                EdgeSelector.Select(this.ObjectToSelect, base.Multiselection);
            }
        }
    }

    internal sealed class LightSelection : ObjectSelection<Priteza.Datamodel.Architect.Lights.Light>
    {
        public LightSelection(object obj, bool multiselection) : base(multiselection)
        {
            this.ObjectToSelect = obj as Priteza.Datamodel.Architect.Lights.Light;
        }

        public override void Validate()
        {
            // The work mode is switched to Light before the null check, so it changes even when
            // the picked object was not a light.
            if (Get.UIManager.WorkMode != WorkModes.Light)
            {
                Get.UIManager.SwitchWorkMode(WorkModes.Light);
            }
            if (this.ObjectToSelect != null)
            {
                LightCommands.SelectLight(this.ObjectToSelect, base.Multiselection);
            }
        }
    }

    internal sealed class RegionSelection : ObjectSelection<Priteza.Datamodel.Regions.Region>
    {
        public RegionSelection(object obj, bool selectParent, bool multiselection) : base(multiselection)
        {
            // Objects of neither kind return at once and leave the target null.
            if (!(obj is Priteza.Datamodel.Regions.Region) && !(obj is TileRegion))
            {
                return;
            }

            // A tile region is replaced by the region it tiles, as in ApertureSelection.
            Priteza.Datamodel.Regions.Region item = (obj is TileRegion) ? ((TileRegion)obj).TiledRegion : (Priteza.Datamodel.Regions.Region)obj;
            if (selectParent)
            {
                // Only a free-border parent that is not already the current region is chosen;
                // otherwise nothing is selected, not even the child region.
                if (item.ParentRegion is FreeBorderRegion && RegionRegistry.CurrentRegion() != item.ParentRegion)
                {
                    ObjectToSelect = item.ParentRegion;
                }
            }
            else
            {
                // Connection regions are not selected directly; they leave the target null.
                if (!(item is ConnectionRegion))
                {
                    ObjectToSelect = item;
                }
            }
        }

        public override void Validate()
        {
            if (this.ObjectToSelect != null)
            {
                RegionRegistry.SelectRegion(this.ObjectToSelect, base.Multiselection);
            }
        }
    }

    internal sealed class RoofDormerSelection : ObjectSelection<Priteza.Datamodel.Architect.RoofDormers.RoofDormer>
    {
        public RoofDormerSelection(object obj, bool multiselection) : base(multiselection)
        {
            Priteza.Datamodel.Regions.Region region = obj as Priteza.Datamodel.Regions.Region;
            if (region != null)
            {
                // A construction that is not a RoofDormer leaves the target null.
                this.ObjectToSelect = (region.Surface.Construction as Priteza.Datamodel.Architect.RoofDormers.RoofDormer);
            }
            else
            {
                TileRegion region2 = obj as TileRegion;
                if (region2 != null)
                {
                    this.ObjectToSelect = (region2.Surface.Construction as Priteza.Datamodel.Architect.RoofDormers.RoofDormer);
                }
            }
        }

        public override void Validate()
        {
            if (this.ObjectToSelect != null)
            {
                ApertureDimensioner.SelectDormer(this.ObjectToSelect);
            }
        }
    }

    internal sealed class RoofBevelSelection : ObjectSelection<RoofBevel>
    {
        /// <summary>
        /// Fallback target used by Validate when the surface construction is a RoofCornerMural
        /// rather than a RoofBevel.
        /// </summary>
        private RoofCornerMural cornerMural;

        public RoofBevelSelection(object obj, bool multiselection) : base(multiselection)
        {
            this.cornerMural = null;
            Priteza.Datamodel.Regions.Region region = obj as Priteza.Datamodel.Regions.Region;
            if (region != null)
            {
                base.ObjectToSelect = (region.Surface.Construction as RoofBevel);
                // The corner mural is looked for only when the bevel cast fails, so at most one of
                // the two is set.
                if (base.ObjectToSelect == null)
                {
                    this.cornerMural = (region.Surface.Construction as RoofCornerMural);
                }
            }
            else
            {
                TileRegion region2 = obj as TileRegion;
                if (region2 != null)
                {
                    base.ObjectToSelect = (region2.Surface.Construction as RoofBevel);
                    if (base.ObjectToSelect == null)
                    {
                        this.cornerMural = (region2.Surface.Construction as RoofCornerMural);
                    }
                }
            }
        }

        public override void Validate()
        {
            if (this.ObjectToSelect != null)
            {
                // The bevel call does not receive the multiselection flag, while the corner-mural
                // path below passes it to the mural select command.
                ApertureDimensioner.SelectBevel(this.ObjectToSelect);
            }
            else if (this.cornerMural != null)
            {
                new MuralSelectCommand(this.cornerMural, base.Multiselection).Invoke(true);
            }
        }
    }

    internal sealed class RoomElementSelection : ObjectSelection<Priteza.Datamodel.Architect.RoomElement>
    {
        /// <summary>
        /// For a region or tile region, the picked point is passed to the surface lookup to find a
        /// mural there. Counter-top murals and room objects are taken as they are, and room-object
        /// geometry resolves to its parent only when that parent is a RoomObject.
        /// </summary>
        public RoomElementSelection(object obj, Priteza.Geom3D.Point3D point, bool multiselection) : base(multiselection)
        {
            TileRegion region;
            CounterTopMural mural;
            RoomObject item;
            Priteza.Datamodel.Regions.Region region2;
            if (obj is Priteza.Datamodel.Regions.Region)
            {
                region2 = (Priteza.Datamodel.Regions.Region)obj;
                base.ObjectToSelect = App.RoomEditor.SceneLookup.FindMuralOnSurface(region2.Surface, point);
            }
            else
            {
                region = obj as TileRegion;
                if (region != null)
                {
                    base.ObjectToSelect = App.RoomEditor.SceneLookup.FindMuralOnSurface(region.Surface, point);
                }
                else
                {
                    mural = obj as CounterTopMural;
                    if (mural != null)
                    {
                        base.ObjectToSelect = mural;
                    }
                    else
                    {
                        item = obj as RoomObject;
                        if (item != null)
                        {
                            base.ObjectToSelect = item;
                        }
                        else
                        {
                            TransformableRoomObjectGeometry geometry = obj as TransformableRoomObjectGeometry;
                            if (geometry != null)
                            {
                                RoomObject parent = geometry.Parent as RoomObject;
                                if (parent != null)
                                {
                                    base.ObjectToSelect = parent;
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void Validate()
        {
            // Only RoomObject and Mural targets are dispatched, each through its own select
            // command; any other RoomElement target is left unselected.
            RoomObject item = base.ObjectToSelect as RoomObject;
            if (item != null)
            {
                new RoomObjectSelectCommand(item, base.Multiselection).Invoke(true);
            }
            else
            {
                Mural mural = base.ObjectToSelect as Mural;
                if (mural != null)
                {
                    new MuralSelectCommand(mural, base.Multiselection).Invoke(true);
                }
            }
        }
    }

    internal sealed class WallSelection : ObjectSelection<Wall>
    {
        /// <summary>
        /// The picked point drives a lookup of the wall near it on the region's surface; objects
        /// other than regions and tile regions leave the target null.
        /// </summary>
        public WallSelection(object obj, Priteza.Geom3D.Point3D point, bool multiselection) : base(multiselection)
        {
            Priteza.Datamodel.Regions.Region region = obj as Priteza.Datamodel.Regions.Region;
            if (region != null)
            {
                base.ObjectToSelect = App.RoomEditor.SceneLookup.FindWallNear(region.Surface, point);
            }
            else
            {
                TileRegion region2 = obj as TileRegion;
                if (region2 != null)
                {
                    base.ObjectToSelect = App.RoomEditor.SceneLookup.FindWallNear(region2.Surface, point);
                }
            }
        }

        public override void Validate()
        {
            if (this.ObjectToSelect != null)
            {
                // The multiselection flag is not passed on here.
                ApertureDimensioner.SelectWall(this.ObjectToSelect);
            }
        }
    }
}
