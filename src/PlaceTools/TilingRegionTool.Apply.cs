/*
 * Lays the resolved tiling schema onto the picked region on left mouse-up and commits. Activation
 * needs a ClipboardPayload on the clipboard when pasting, or a current schema otherwise. The
 * schema is stored, a tiled region is reused or created, given its own copy of the schema, then
 * the pick point is recorded and the construction invalidated.
 */
namespace PlaceTools
{
    using System.Windows.Forms;
    using Priteza.Datamodel.Regions;
    using Priteza.Datamodel.Tiling;
    using Priteza.Framework;
    using Priteza.Framework.ModuleCommunications;

    internal sealed partial class TilingRegionTool
    {
        public override bool CanActivate()
        {
            if (FromClipboard)
                return !Priteza.Framework.Clipboard.Clipboard.IsEmpty && Priteza.Framework.Clipboard.Clipboard.GetObjectType() == typeof(ClipboardPayload);
            return Get.TileSelector.CurrentTilingSchema != null;
        }

        protected override void OnMouseUp()
        {
            if (InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            Region region = PickedRegion();
            // The schema is only resolved when a region was picked.
            TilingSchema schema = region == null ? null : ResolvedTilingSchema();
            if (schema == null)
                return;
            StoredTilingSchema = schema;
            // New regions get a clone through the factory, and the next line assigns another clone
            // so reused regions are updated too; the region never shares the instance held in
            // StoredTilingSchema.
            TiledRegion tiled = LayOnRegion(region, () => new TiledRegion(schema.Clone()));
            if (tiled == null)
                return;
            tiled.TilingSchema = schema.Clone();
            PreviousPickedRegion = tiled;
            if (tiled.Surface != null)
                lastValidPickingPoint = tiled.Surface.Project(PickPoint());
            ChangeManager.Invalidate(this, tiled.Surface?.Construction, ChangeAspect.Graphical);
            Commit();
        }
    }
}
