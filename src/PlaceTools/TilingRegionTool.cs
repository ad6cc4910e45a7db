namespace PlaceTools
{
    internal sealed partial class TilingRegionTool : ToolBase
    {
        private Priteza.Datamodel.Tiling.TilingSchema StoredTilingSchema;
        private readonly System.Windows.Forms.Cursor _InvalidPickingCursor;
        private Priteza.Geom2D.Point2D lastValidPickingPoint = Priteza.Geom2D.Point2D.NaN;

        /// <summary>
        /// A short description about the active tool.
        /// </summary>
        public override string InternalDescription
        {
            get
            {
                return "Tiling Region Tool";
            }
        }

        public static bool FromClipboard
        {
            get;
            set;
        }

        public override global::EditorTools.Phase ToolMode
        {
            get
            {
                return global::EditorTools.Phase.TilingTool;
            }
        }

        public override bool IsContinuous
        {
            get
            {
                return false;
            }
        }

        public override System.Windows.Forms.Cursor ToolCursor
        {
            get
            {
                return _InvalidPickingCursor;
            }
        }

        private Priteza.Datamodel.Regions.Region PreviousPickedRegion
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="host">The tool manager that hosts this tool.</param>
        public TilingRegionTool(global::EditorTools.ToolManager2 host) :
            base(host)
        {
            _InvalidPickingCursor = Priteza.Framework.Get.SkinManager.GetCursorById("Brush.cur");
        }

        public override void Activate()
        {
            RefreshView();
        }

        /// <summary>
        /// Resets the tool to work on a copy of the current tiling schema.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            // Swaps in a clone so the tool's edits never reach the instance held before the reset;
            // when there is no schema, the ?. leaves it null.
            Priteza.Framework.Get.TileSelector.CurrentTilingSchema = Priteza.Framework.Get.TileSelector.CurrentTilingSchema?.Clone();
            Priteza.Framework.Get.TileSelector.CurrentTilingSchema?.InvalidateMaterials();

            FromClipboard = false;
            StoredTilingSchema = null;
            StoredMemento = null;
            // NaN marks that no valid picking point has been recorded since the reset.
            lastValidPickingPoint = Priteza.Geom2D.Point2D.NaN;
            PreviousPickedRegion = null;
        }

        /// <summary>
        /// Returns the current tiling schema of the tile selector, or, when <see cref="FromClipboard"/> is <code>true</code>,
        /// a copy of the tiling schema held by the clipboard.
        /// </summary>
        private Priteza.Datamodel.Tiling.TilingSchema ResolvedTilingSchema()
        {
            if (!FromClipboard)
            {
                return Priteza.Framework.Get.TileSelector.CurrentTilingSchema;
            }
            else
            {
                // Requires the clipboard to hold a ClipboardPayload; for any other object the
                // as-cast yields null and the call below throws.
                ClipboardPayload dataObject = Priteza.Framework.Clipboard.Clipboard.GetDataReference().Object as ClipboardPayload;
                StoredMemento = dataObject;
                // Every call returns a fresh clone, so separate calls never share one schema
                // instance.
                return dataObject.GetTilingSchemaClone();
            }
        }

        private bool Equals(System.Drawing.SizeF a, System.Drawing.SizeF b)
        {
            // A NaN in either dimension makes the comparison false, so such sizes never count as
            // equal.
            return System.Math.Abs(a.Width - b.Width) < 1e-27 && System.Math.Abs(a.Height - b.Height) < 1e-27;
        }
    }
}
