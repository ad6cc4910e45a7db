/*
 * Builds the 3D view module: the constructor creates the pickable main view and its curtain panel,
 * registers resources and hooks settings, toolbar and document events. Operation handlers take a
 * positional object[] args whose optional entries fall back to defaults through IntArgument, and
 * they return a result object or null. Render, shared by the panorama handlers, renders through
 * the view's exporter and supersamples at twice the size unless the quality is Low or Draft. The
 * camera-changing handlers work on a clone of the current camera, so the live view is left as it
 * is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Framework.UI;
using Priteza.Geom3D;

namespace App.RoomEditor
{
    internal partial class View3DModule
    {
        private readonly PickableView mainView;

        public View3DModule()
        {
            StandardAperture.ObjectsLoader = new DoorWindowHandleLoader();
            // With no current level, the null-conditional plus Enumerable.Empty leaves nothing to
            // loop over, so no geometry is built.
            foreach (Aperture aperture in Get.CurLevel?.Apertures ?? Enumerable.Empty<Aperture>())
                aperture.ConstructGeometry();
            mainView = new PickableView { Name = "View3D" };
            View3DResources.MainView = mainView;
            viewPanel3D = new ViewPanel3DWithCurtains(mainView);
            // Each time the panel becomes current, the active tool type is checked again.
            viewPanel3D.SetCurrent += (sender, e) => EnsureSupportedToolType();
            RegisterPropertiesResources();
            RegisterControlResources();
            RegisterFormResources();
            RegisterStringResources();
            InitializeViewpointNames();
            Get.PritezaSettings.CurrentUserSettings.SettingChanged += OnUserSettingChanged;
            Get.UIManager.StandardToolBar3D.AnimateButtonClicked += (sender, e) => View3DResources.AdvancedPanel.ToggleViewpointTour();
            // Viewpoint names are read once here and again every time a main document is opened.
            Get.DocumentManager.OnOpenMainDocument += () => InitializeViewpointNames();
            Get.DocumentManager.ThumbnailMaker3D = new ThumbnailMaker();
            Get.DocumentManager.ParallelProjectionThumbnailMaker3D = new ParallelProjectionThumbnailMaker();
            // Curtains start visible only when the user setting is on and the UI is not in
            // consultation mode.
            UpdateCurtains(Get.PritezaSettings.CurrentUserSettings.ShowView3DCurtains && !Get.UIManager.ConsultationMode);
        }

        private void OnUserSettingChanged(object sender, SettingChangedEventArgs e)
        {
            // Only two settings matter here: ShowView3DCurtains goes to the changed handler, and
            // GlobalPictureSize goes to the changing handler with a fresh CancelEventArgs. All
            // other settings are ignored.
            if (e.SettingName == nameof(UserSettings.ShowView3DCurtains))
                OnCurtainsSettingChanged(sender, e);
            else if (e.SettingName == nameof(UserSettings.GlobalPictureSize))
                OnCurtainsSettingChanging(sender, new CancelEventArgs());
        }

        private void ShowCurtains(ViewPanel3DWithCurtains panel, Size pictureSize)
        {
            panel.ShowCurtains(pictureSize);
        }

        private void HideCurtains(ViewPanel3DWithCurtains panel)
        {
            panel.HideCurtains();
        }

        private static int IntArgument(object[] args, int index, int defaultValue)
        {
            // Falls back to the default when args is null, too short, or holds null at that index.
            // Otherwise Convert.ToInt32 runs and throws on non-numeric input. Example: args {800}
            // with index 1 and default 600 gives 600.
            return args != null && args.Length > index && args[index] != null ? Convert.ToInt32(args[index]) : defaultValue;
        }

        private static void ReportProgress(object handler, int percent)
        {
            var progress = handler as Delegate;
            // Only a delegate taking exactly one parameter is called. Any other handler, including
            // null, is skipped without error.
            if (progress != null && progress.Method.GetParameters().Length == 1)
                progress.DynamicInvoke(percent);
        }

        private Bitmap Render(Camera camera, int width, int height, object renderQuality)
        {
            // Null quality counts as low. Any text not starting with "Low" or "Draft" in any case
            // counts as high, for example "High" or "Final".
            bool high = renderQuality != null && !renderQuality.ToString().StartsWith("Low", StringComparison.OrdinalIgnoreCase) && !renderQuality.ToString().StartsWith("Draft", StringComparison.OrdinalIgnoreCase);
            int scale = high ? 2 : 1;
            // At high quality a 640 x 480 request renders at 1280 x 960 and is then drawn down to
            // 640 x 480 with bicubic filtering.
            Bitmap bitmap = mainView.Adapter.Exporter.Render(width * scale, height * scale, camera);
            // A null render is passed straight back to the caller.
            if (scale == 1 || bitmap == null)
                return bitmap;
            var result = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(bitmap, 0, 0, width, height);
            }
            // The oversized intermediate bitmap is released here; the caller owns the returned
            // bitmap.
            bitmap.Dispose();
            return result;
        }

        private static object ExportViewerFile(object[] args)
        {
            View3DResources.ViewerExportForm.ShowDialog();
            return null;
        }

        // The six faces of a cube around the camera (front, right, back, left, up, down), each seen with 90 degrees.
        private object CreateCubicPanorama(object[] args)
        {
            // Height defaults to width, so faces are square: no args give 1024 x 1024, and args
            // {512} give 512 x 512.
            int width = IntArgument(args, 0, 1024), height = IntArgument(args, 1, width);
            object quality = args != null && args.Length > 2 ? args[2] : null;
            var faces = new Bitmap[6];
            Camera camera = Get.Camera?.Clone();
            if (camera == null)
                return null;
            double pan = camera.Pan;
            camera.AngleOfView = 90;
            camera.Projection = Camera.ProjectionType.Perspective;
            for (int face = 0; face < 6; face++)
            {
                // Faces 0 to 3 step the pan by -90 degrees each (pan, pan-π/2, pan-π, pan-3π/2).
                // The up and down faces keep the original pan.
                camera.Pan = face < 4 ? pan - face * Math.PI / 2 : pan;
                // Up and down stop 1e-6 radians short of exactly ±π/2.
                camera.Tilt = face == 4 ? Math.PI / 2 - 1e-6 : face == 5 ? -Math.PI / 2 + 1e-6 : 0;
                faces[face] = Render(camera, width, height, quality);
                // Progress after each face is 16, 33, 50, 66, 83, 100, because the division is
                // integer.
                ReportProgress(args != null && args.Length > 3 ? args[3] : null, (face + 1) * 100 / 6);
            }
            // An entry is null wherever Render returned null.
            return faces;
        }

        // A picture from the camera's place turned by tilt and pan (degrees) with the angle of view fov (degrees).
        private object CreatePanoramaPreview(object[] args)
        {
            Camera camera = Get.Camera?.Clone();
            // Five entries are needed: width, height, tilt, pan and angle of view. A sixth,
            // optional entry gives the render quality.
            if (camera == null || args == null || args.Length < 5)
                return null;
            // Tilt and pan are converted from degrees to radians. The angle of view is kept in
            // degrees, as CreateCubicPanorama also sets it (90).
            camera.Tilt = Convert.ToDouble(args[2]) * Math.PI / 180;
            camera.Pan = Convert.ToDouble(args[3]) * Math.PI / 180;
            camera.AngleOfView = Convert.ToDouble(args[4]);
            camera.Projection = Camera.ProjectionType.Perspective;
            return Render(camera, IntArgument(args, 0, 640), IntArgument(args, 1, 480), args.Length > 5 ? args[5] : null);
        }

        private static object AnimateElement(object[] args)
        {
            // Anything that is not a RoomElement is ignored.
            RoomElement element = args != null && args.Length > 0 ? args[0] as RoomElement : null;
            if (element != null)
                View3DResources.AdvancedPanel.AnimateElement(element);
            return null;
        }

        private static object AnimateAllElements(object[] args)
        {
            View3DResources.AdvancedPanel.AnimateAllElements();
            return null;
        }

        private static object FlyAroundRoom(object[] args)
        {
            View3DResources.AdvancedPanel.FlyAroundRoom();
            return null;
        }

        private object Main3DViewDrawSceneImmediately(object[] args)
        {
            mainView.Adapter.DrawScene(true);
            return null;
        }

        private object GenerateBitmapFromActual3DView(object[] args)
        {
            // Width and height default to the main view's current size.
            return mainView.Adapter.GetBitmap(IntArgument(args, 0, mainView.Width), IntArgument(args, 1, mainView.Height));
        }

        private object UpdateState3DView(object[] args)
        {
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
            mainView.UpdateView(false);
            return null;
        }

        private object GetPickedObject(object[] args)
        {
            // Returns null unless args[0] is a Point3D, args[1] is a Vector3D and a camera exists.
            if (args == null || args.Length < 2 || !(args[0] is Point3D origin) || !(args[1] is Vector3D direction) || Get.Camera == null)
                return null;
            Camera camera = Get.Camera.Clone();
            camera.Projection = Camera.ProjectionType.Perspective;
            camera.Location = origin;
            camera.LookAt(direction);
            PickInfo pick;
            // Picks at pixel (50, 50), the centre of a 101 x 101 image, which finds the object hit
            // along the ray from origin in direction. Returns null when the pick finds nothing.
            return mainView.Adapter.Exporter.Pick(camera, new Size(101, 101), 50, 50, null, out pick) ? pick.PickObject : null;
        }

        private object GetViewProjectionInfoString(object[] args)
        {
            Camera camera = Get.Camera;
            if (camera == null)
                return "No camera";
            // Pan and tilt are stored in radians and converted to degrees here. The angle of view
            // is already in degrees. The location is rounded to whole millimetres.
            return string.Format("Camera at ({0:0}, {1:0}, {2:0}) mm, pan {3:0.#}°, tilt {4:0.#}°, angle of view {5:0.#}°, {6} projection, near {7}, far {8}, view {9} x {10} pixels",
                camera.Location.X, camera.Location.Y, camera.Location.Z, camera.Pan * 180 / Math.PI, camera.Tilt * 180 / Math.PI, camera.AngleOfView,
                camera.Projection, camera.Near, camera.Far, mainView.Width, mainView.Height);
        }
    }
}
