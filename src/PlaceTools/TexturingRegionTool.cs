/*
 * Texturing-phase region tool with single selection and a brush cursor loaded once. The material
 * to apply comes from the current texture, or, when FromClipboard is set, from the clipboard
 * texture together with its UV transform. Deactivate resets FromClipboard, so the clipboard source
 * lasts only one activation. Confirm simply reruns the mouse-move handling.
 */
using EditorTools;
using Priteza.Datamodel.Materials;
using Priteza.Framework.Clipboard;

namespace PlaceTools
{
	// Texturing region tool
	internal sealed partial class TexturingRegionTool : RegionToolBase
	{
		private readonly System.Windows.Forms.Cursor brushCursor;

		public override string InternalDescription
		{
			get { return "Texturing Region Tool"; }
		}

		public TexturingRegionTool(ToolManager2 _manager) : base(_manager)
		{
			brushCursor = Priteza.Framework.Get.SkinManager.GetCursorById("Brush.cur");
		}

		public override EditorTools.Phase ToolMode
		{
			get { return EditorTools.Phase.Texturing; }
		}

		public override bool SupportsMultiSelect
		{
			get
			{
				return false;
			}
		}

		public override System.Windows.Forms.Cursor PlacementCursor
		{
			get
			{
				return brushCursor;
			}
		}

		public static bool FromClipboard { get; set; }

		public override void Activate()
		{
			base.Activate();
			UpdateRegions();
		}

		public override void Deactivate()
		{
			base.Deactivate();

			FromClipboard = false;
		}

		public override void Confirm()
		{
			OnMouseMove();
		}

		private RegionMaterial GetRegionMaterial(out Priteza.Geom2D.Shapes.AffineTransform _uvMatrix)
		{
			if (!FromClipboard)
			{
				_uvMatrix = null;
				// Gives null when there is no current texture; a null UV matrix means no transform
				// is supplied.
				return (RegionMaterial)Priteza.Framework.Get.CurrentTexture?.Copy();
			}

			// Clipboard mode requires a ClipboardTexture on the clipboard; both its UV transform
			// and its material are cloned, so later edits leave the clipboard's copy unchanged.
			var dataRef = Clipboard.GetDataReference().Object as ClipboardTexture;

			_uvMatrix = dataRef.UVTransform.Clone();

			return (RegionMaterial)dataRef.RegionMaterial.Clone();
		}
	}
}
