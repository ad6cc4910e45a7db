/*
 * Produces 3D thumbnails for a viewpoint and can refresh the camera through the document updater.
 */
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework.Document.Thumbnails;

namespace App.RoomEditor
{
	public partial class ThumbnailMaker : IThumbnailMaker3D
	{
		private bool isCreatingThumbnail;

		public bool IsCreatingThumbnail
		{
			get
			{
				return this.isCreatingThumbnail;
			}
		}

		public System.Drawing.Image GetThumbnail3DView(System.Drawing.Size previewSize, Viewpoint viewpoint, bool resetRenderingStyle = false)
		{
			// The two trailing flags are fixed here, so callers choose only the size, the
			// viewpoint and the style reset.
			return this.GetThumbnail(previewSize, viewpoint, resetRenderingStyle, true, false);
		}

		private static void UpdateCamera()
		{
			// Invalidate comes first so that FireUpdate includes the camera.
			Priteza.Datamodel.Document.Updator.Invalidate(Priteza.Framework.Get.Camera);
			Priteza.Datamodel.Document.Updator.FireUpdate();
		}

		public ThumbnailMaker()
		{
		}
	}
}
