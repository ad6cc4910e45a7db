using System;
using System.Linq;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Geom3D.Objects3d;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>Which context menu actions apply to the object picked in the 3D view.</summary>
    public class PickActionState
    {
        private readonly PickableView m_view;
        private readonly object m_pick;

        public PickActionState(PickableView view, object pick)
        {
            m_view = view;
            m_pick = pick;
        }

        private Region PickedRegion
        {
            get { return SceneLookup.GetRegionOf(m_pick); }
        }

        private Surface PickedSurface
        {
            get { return (m_pick as TileRegion)?.Surface ?? PickedRegion?.Surface; }
        }

        public bool Has3DObject(RoomObject roomObject)
        {
            return roomObject?.Object3D != null;
        }

        /// <summary>Grouping: the pick is an element (or an element's part) the user may group or ungroup.</summary>
        public bool IsTiledRegionGroupOptionEnable()
        {
            return ClickCommand.IsEditingAllowed() && (SceneLookup.GetRoomObjectOf(m_pick) != null || m_pick is Mural || m_pick is GroupObject
                || SceneLookup.GetMuralOf(m_pick) != null || PickedSurface?.Construction is Mural);
        }

        /// <summary>Converting to a technical region: the pick is a visible region inside another region.</summary>
        public bool IsRegionExtraOptionEnable()
        {
            return ClickCommand.IsEditingAllowed() && PickedRegion is VisibleRegion && PickedRegion.ParentRegion != null;
        }

        /// <summary>Fitting to the tile grid: the picked surface belongs to a mural or to an opening's reveal.</summary>
        public bool IsSurfaceExtraOptionEnable()
        {
            Construction construction = PickedSurface?.Construction;
            return ClickCommand.IsEditingAllowed() && (construction is Mural || construction is HalfAperture);
        }

        public bool IsRotateGeometryOptionEnable()
        {
            return m_pick is RotatableGeometry;
        }

        public bool IsShowBoundingBoxOptionEnable()
        {
            return SceneLookup.GetRoomObjectOf(m_pick) != null || m_pick is GroupObject;
        }

        /// <summary>Deleting a wall's regions: the picked surface is a wall's and has regions.</summary>
        public bool IsDeleteRegionOptionEnable()
        {
            Surface surface = PickedSurface;
            return ClickCommand.IsEditingAllowed() && surface?.Construction is Wall && surface.MainRegion.Regions.Count > 0;
        }

        /// <summary>Merging regions: two or more regions of the picked surface are selected.</summary>
        public bool IsMergeRegionOptionEnable()
        {
            Surface surface = PickedSurface;
            return ClickCommand.IsEditingAllowed() && surface != null && surface.MainRegion.GetSelectedRegions().Count >= 2;
        }

        /// <summary>Deleting the tiles from a region: the pick is a tiled region (or one of its tiles).</summary>
        public bool IsDeleteSingleRegionOptionEnable()
        {
            return ClickCommand.IsEditingAllowed() && SceneLookup.GetTiledRegionOf(m_pick) != null;
        }

        /// <summary>Converting the picked region into a mural: a region on a wall or floor (not on a mural); the text says why not.</summary>
        public bool IsTiledRegionMuralOptionEnable(Func<Mural> getSelectedMural, out string message)
        {
            message = "Convert into mural";
            if (getSelectedMural() != null || PickedSurface?.Construction is Mural)
            {
                message += " (already a mural)";
                return false;
            }
            return ClickCommand.IsEditingAllowed() && PickedRegion != null && PickedRegion.ParentRegion != null
                && (PickedSurface?.Construction is Wall || PickedSurface?.Construction is RoomFloor);
        }
    }
}
