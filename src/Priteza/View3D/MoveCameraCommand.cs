using Priteza.Datamodel.Document;
using Priteza.Framework;
using Priteza.Geom3D;

namespace Priteza.View3D
{
    /// <summary>Puts the program's camera (Get.Camera) where a given camera stands.</summary>
    public class MoveCameraCommand
    {
        private readonly Camera camera;
        private readonly bool invalidate;

        /// <param name="name">The command's name (ViewerStrings.MOVE_CAMERA).</param>
        /// <param name="camera">The camera to take the position, direction and lens from.</param>
        /// <param name="invalidate">True: the camera is handed to Updator, so that the next FireUpdate tells the views.</param>
        public MoveCameraCommand(string name, Camera camera, bool invalidate)
        {
            Name = name;
            this.camera = camera;
            this.invalidate = invalidate;
        }

        public string Name { get; private set; }

        /// <summary>Executes the command.</summary>
        public void GB()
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
