/*
 * A named command that copies its stored camera onto the camera from Get.Camera, marks that camera
 * initialized and, if asked at construction, calls Updator.Invalidate on it. Invoke does nothing
 * when either camera is null.
 */
using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Geom3D;

namespace Priteza.View3D
{
    public class MoveCameraCommand
    {
        private readonly Camera camera;
        private readonly bool invalidate;

        public MoveCameraCommand(string name, Camera camera, bool invalidate)
        {
            Name = name;
            this.camera = camera;
            this.invalidate = invalidate;
        }

        public string Name { get; private set; }

        public void Invoke()
        {
            Camera target = Get.Camera;
            if (target == null || camera == null)
            {
                return;
            }
            target.Assign(camera);
            target.Initialized = true;
            if (invalidate)
            {
                Updator.Invalidate(target);
            }
        }
    }
}
