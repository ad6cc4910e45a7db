using System;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Geom3D;

namespace App.RoomEditor
{
    public partial class ViewpointCameraProvider
    {
        /// <summary>The camera the animator moves; each change is taken over by the view's camera.</summary>
        public Camera Camera
        {
            get { return camera; }
        }

        /// <summary>Puts the document's camera (which the view shows) where the animated camera is; the view keeps its own size.</summary>
        private void wk(object sender, EventArgs e)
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
