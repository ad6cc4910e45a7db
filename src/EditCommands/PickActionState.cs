/*
 * Answers which context actions apply to one picked object. Each query looks up the pick's region
 * through SceneLookup, and its surface from that region or from a picked TileRegion. Each
 * predicate combines ClickCommand.IsEditingAllowed with the kind of construction involved, such as
 * Mural, Wall, HalfAperture or RoomFloor.
 */
using System;
using System.Linq;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Regions;
using Priteza.Geom3D.Objects3d;

namespace EditCommands
{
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
            // A picked TileRegion supplies its own surface. Otherwise the surface comes from the
            // region found for the pick, and it is null when neither exists.
            get { return (m_pick as TileRegion)?.Surface ?? PickedRegion?.Surface; }
        }

        public bool Has3DObject(RoomObject roomObject)
        {
            return roomObject?.Object3D != null;
        }

        public bool IsTiledRegionGroupOptionEnable()
        {
            // Grouping-related options apply to room objects, murals and groups, whether picked
            // directly or found through the pick, and to any surface whose construction is a
            // mural.
            return ClickCommand.IsEditingAllowed() && (SceneLookup.GetRoomObjectOf(m_pick) != null || m_pick is Mural || m_pick is GroupObject
                || SceneLookup.GetMuralOf(m_pick) != null || PickedSurface?.Construction is Mural);
        }

        public bool IsRegionExtraOptionEnable()
        {
            // Requires a visible, non-root region.
            return ClickCommand.IsEditingAllowed() && PickedRegion is VisibleRegion && PickedRegion.ParentRegion != null;
        }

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

        public bool IsDeleteRegionOptionEnable()
        {
            Surface surface = PickedSurface;
            // Offered only on walls whose main region already has sub-regions.
            return ClickCommand.IsEditingAllowed() && surface?.Construction is Wall && surface.MainRegion.Regions.Count > 0;
        }

        public bool IsMergeRegionOptionEnable()
        {
            Surface surface = PickedSurface;
            // Merging needs at least two selected regions in the surface's main region.
            return ClickCommand.IsEditingAllowed() && surface != null && surface.MainRegion.GetSelectedRegions().Count >= 2;
        }

        public bool IsDeleteSingleRegionOptionEnable()
        {
            return ClickCommand.IsEditingAllowed() && SceneLookup.GetTiledRegionOf(m_pick) != null;
        }

        /// <summary>
        /// The message is always set, with a suffix when the pick is already a mural, so the caller
        /// has text even when false is returned.
        /// </summary>
        public bool IsTiledRegionMuralOptionEnable(Func<Mural> getSelectedMural, out string message)
        {
            message = "Convert into mural";
            if (getSelectedMural() != null || PickedSurface?.Construction is Mural)
            {
                message += " (already a mural)";
                return false;
            }
            // Only non-root regions on walls or room floors can be converted into a mural.
            return ClickCommand.IsEditingAllowed() && PickedRegion != null && PickedRegion.ParentRegion != null
                && (PickedSurface?.Construction is Wall || PickedSurface?.Construction is RoomFloor);
        }
    }
}
