/*
 * Supplies the viewpoint animator with a camera to update. The provider keeps the owning view and
 * its own Camera, created when the field is initialized. The constructor subscribes
 * OnCameraViewChanged so that every camera view change reaches that handler.
 */
using Priteza.Datamodel;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Decorations;
using Priteza.Datamodel.Architect.Decorations;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.Presentation3d;
using Priteza.Presentation3d.Common;
using Priteza.Presentation3d.Positioning;
using Priteza.Wrapper3D.ViewpointsAnimation;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D.Shapes;
using EditorTools;

namespace App.RoomEditor
{
    public partial class ViewpointCameraProvider : ViewpointsAnimator.ICameraForUpdateProvider
    {
        private readonly PickableView parentView;
        private readonly Camera camera = new Camera();

        public ViewpointCameraProvider(PickableView parent)
        {
            parentView = parent;
            camera.CameraViewChanged += OnCameraViewChanged;
        }
    }
}
