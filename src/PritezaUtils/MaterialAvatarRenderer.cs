/*
 * Renders a preview image of a material. A sphere carrying the material is fed into a fresh
 * exporter that has a transparent background and antialiasing, and it is shot by a camera with a
 * 30-degree view angle.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;
using Priteza3D.Exporter;

namespace PritezaUtils
{
    public static class MaterialAvatarRenderer
    {
        private const double Radius = 500;

        // The sphere seen from the front on a transparent background, size pixels large.
        public static Image Render(Material material, Size size)
        {
            RealTime3DExporter scene = RealTime3DExportersFactory.Instance.CreateExporter();
            scene.BackColor = Color.Transparent;
            scene.OffscreenFrameRefiningMode = OffscreenFrameRefiningMode.Antialiased;
            RoomObject sphere = new RoomObject(new MaterialObejct3D(material, GeometryBuilder.BuildElipse(Radius, Radius, Radius, false)));
            new DataModelWrapper(scene).ProcessElement(sphere);
            Camera camera = new Camera { AngleOfView = 30 };
            // AngleOfView*π/360 is half the view angle in radians, here 15°. 500/sin 15° is about
            // 1932, and times 1.08 for margin it is about 2086; adding Radius puts the camera at Y
            // ≈ 2586.
            camera.Location = new Point3D(Radius, Radius + Radius / Math.Sin(camera.AngleOfView * Math.PI / 360) * 1.08, Radius);
            return scene.Render(size.Width, size.Height, camera);
        }
    }
}
