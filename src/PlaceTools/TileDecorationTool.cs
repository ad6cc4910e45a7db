/*
 * Decoration-phase tool that allows no interaction and is not acceptable. It shows the remove
 * cursor while RemoveMode is on and the brush cursor otherwise. The constructor loads both cursors
 * and falls back to the default cursor when loading throws or returns null, so neither field ends
 * up null. FindDecorationTile looks up the decoration entry bound to a given tile region.
 */
using System;
using EditorTools;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Framework.Diagnostics;

namespace PlaceTools
{
	// Tile decoration tool
	internal sealed partial class TileDecorationTool : EditorTools.ToolBase
	{
		private readonly System.Windows.Forms.Cursor brushCursor;
		private readonly System.Windows.Forms.Cursor removeCursor;

		public override string InternalDescription
		{
			get { return "Tile Decoration Tool"; }
		}

		public override EditorTools.Phase ToolType
		{
			get { return EditorTools.Phase.Decoration; }
		}

		public override bool AllowsInteraction
		{
			get { return false; }
		}

		public override bool IsAcceptable
		{
			get { return false; }
		}

		public override System.Windows.Forms.Cursor ToolCursor => RemoveMode ? removeCursor : brushCursor;

		public TileDecorationTool(ToolManager2 _manager)
			: base(_manager)
		{
			try
			{
				brushCursor = Priteza.Framework.Get.SkinManager.GetCursorById("Brush.cur");
				removeCursor = Priteza.Framework.Get.SkinManager.GetCursorById("Brush_remove.cur");
			}
			catch (Exception ex)
			{
				// The failure is reported first, then both cursors fall back to the default.
				ErrorManager.Report("DecorationTool::constructor", "Error loading cursors", ex, "", true);
				brushCursor = System.Windows.Forms.Cursors.Default;
				removeCursor = System.Windows.Forms.Cursors.Default;
			}

			if (brushCursor == null)
				brushCursor = System.Windows.Forms.Cursors.Default;

			if (removeCursor == null)
				removeCursor = System.Windows.Forms.Cursors.Default;
		}

		private DecorationTile FindDecorationTile(TileRegion region)
		{
			// A linear scan by reference equality that returns the first match, or null when the
			// region has no decoration entry.
			foreach (DecorationTile tile in region.TiledRegion.DecorationMap)
			{
				if (tile.TileRegion == region)
					return tile;
			}

			return null;
		}
	}
}
