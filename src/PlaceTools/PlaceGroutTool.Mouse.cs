/*
 * On left mouse-up, copies the joint width of the current tiling schema onto the picked tiled
 * region's own schema, rebuilds its tiles and pushes a graphical update. Nothing happens if the
 * region has no schema or no schema is current.
 */
namespace PlaceTools
{
    using System.Windows.Forms;
    using Priteza.Datamodel.Regions;
    using Priteza.Framework;
    using Priteza.Framework.ModuleCommunications;

    internal sealed partial class PlaceGroutTool
    {
        protected override void OnMouseUp()
        {
            if (InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            TiledRegion region = GetPickedTiledRegion();
            var schema = Get.TileSelector.CurrentTilingSchema;
            if (region?.TilingSchema == null || schema == null)
                return;
            // Only the joint width is copied; the region keeps the rest of its schema.
            region.TilingSchema.JointWidth = schema.JointWidth;
            region.UpdateTiles();
            PreviousPickedRegion = region;
            // The surface's construction is invalidated before PerformUpdate so the rebuilt tiles
            // get redrawn.
            ChangeManager.Invalidate(this, region.Surface?.Construction, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }
    }
}
