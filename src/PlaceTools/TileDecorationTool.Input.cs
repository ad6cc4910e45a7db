/*
 * Adds or removes a decoration tile on a clicked tile. Holding Ctrl selects remove mode, and key
 * presses only refresh the cursor. A left click removes any existing decoration on the tile, then
 * adds the current schema's main tile unless in remove mode.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    internal sealed partial class TileDecorationTool
    {
        private bool RemoveMode
        {
            // Reads the live modifier state, so the mode follows Ctrl at the moment of the click.
            get { return (Control.ModifierKeys & Keys.Control) != 0; }
        }

        protected override void OnKeyDown(KeyEventArgs args)
        {
            UpdateCursor();
        }

        protected override void OnKeyUp(KeyEventArgs args)
        {
            UpdateCursor();
        }

        protected override void OnMouseUp()
        {
            var tile = PickedObject as TileRegion;
            if (tile?.TiledRegion == null || InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            // Removing first leaves at most one decoration for the tile, so a normal click
            // replaces it.
            DecorationTile decoration = FindDecorationTile(tile);
            if (decoration != null)
                tile.TiledRegion.DecorationMap.Remove(decoration);
            var chosen = Get.TileSelector.CurrentTilingSchema?.MainTile;
            // Without a current main tile a click only removes, the same as remove mode.
            if (!RemoveMode && chosen != null)
                tile.TiledRegion.DecorationMap.Add(new DecorationTile(tile, chosen));
            ChangeManager.Invalidate(this, tile.TiledRegion.Surface?.Construction, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }
    }
}
