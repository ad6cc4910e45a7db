/*
 * When the view signals a change, copies the provider's camera onto the scene camera through a
 * temporary Viewpoint. It does nothing once the parent view is disposed or when there is no scene
 * camera.
 */
using System;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom3D;

namespace App.RoomEditor
{
    public partial class ViewpointCameraProvider
    {
        public Camera Camera
        {
            get { return camera; }
        }

        private void OnCameraViewChanged(object sender, EventArgs e)
        {
            Camera target = Get.Camera;
            if (target == null || parentView.IsDisposed)
                return;
            var viewpoint = new Viewpoint(string.Empty);
            viewpoint.Assign(camera);
            viewpoint.Apply(target);
        }
    }
}
