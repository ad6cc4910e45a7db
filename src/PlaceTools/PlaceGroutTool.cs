/*
 * Picks tiled regions under the mouse for grout placement. The tool is not continuous, locks
 * updates when activated, and applies its work and finishes even when cancelled.
 */
namespace PlaceTools
{
    using System.Windows;
    using EditorTools;
    using Priteza.Datamodel;
    using Priteza.Datamodel.Architect;
    using Priteza.Datamodel.Regions;
    using Priteza.Framework;
    using Priteza.Framework.Document.Selectors;
    using Priteza.Framework.Skin;
    using Priteza.Geom3D;

    internal sealed partial class PlaceGroutTool : ToolBase
    {
        public override string InternalDescription
        {
            get
            {
                return "Place Grout Tool";
            }
        }

        public PlaceGroutTool(ToolManager2 curModel) : base(curModel)
        {
        }

        public override Phase PlacementMode
        {
            get
            {
                return default(Phase);
            }
        }

        public override bool IsContinuous
        {
            get
            {
                return false;
            }
        }

        public override void OnCancel()
        {
            // Cancelling does not discard anything: it goes through ApplyAndFinish.
            this.ApplyAndFinish();
        }

        public override void OnActivate()
        {
            base.OnActivate();
            this.LockUpdates();
        }

        public override void OnDeactivate()
        {
            base.OnDeactivate();
            // Clears the last picked region so that the next activation starts without one.
            this.PreviousPickedRegion = null;
        }

        private Region PreviousPickedRegion { get; set; }

        private TiledRegion GetPickedTiledRegion()
        {
            // A hit on a single tile region maps up to its owning tiled region. Any other hit, or
            // no hit, gives null.
            object obj = this.PickAtMouse(true);
            TiledRegion tiledRegion = obj as TiledRegion;
            if (tiledRegion != null)
            {
                return tiledRegion;
            }
            TileRegion tileRegion = obj as TileRegion;
            if (tileRegion == null)
            {
                return null;
            }
            return tileRegion.TiledRegion;
        }
    }
}
