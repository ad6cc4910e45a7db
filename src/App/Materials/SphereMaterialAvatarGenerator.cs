/*
 * Renders material previews by putting the material on a sphere model loaded once from the data
 * folder. Generate assigns the material to every material-bearing node of that sphere, then
 * RenderSphereImage draws it, scales it down to leave room for an 8-pixel margin on each side and
 * pads it back out. Every call overwrites the previous material on the same shared sphere object.
 */
using Priteza.Datamodel.D4A.AddIn;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Util;
using Priteza.Framework.Util;
using System.Drawing;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;
using Priteza.Framework;
using Vrml.Formats;

namespace App.Materials
{
    /// <summary>
    /// Represents material avatar generator which creates avatars using 3D view.
    /// </summary>
    public class SphereMaterialAvatarGenerator : IMaterialAvatarGenerator
    {
        /// <summary>
        /// Loaded in the private constructor when the static instance is built, and reused for
        /// every preview.
        /// </summary>
        private readonly Object3D sphere;

        public static SphereMaterialAvatarGenerator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Gets or sets the size of the image.
        /// </summary>
        /// <value>
        /// A <see cref="P:Priteza.Datamodel.Materials.IMaterialAvatarGenerator.ImageSize"/> value to set for avatar.
        /// </value>
        public Size ImageSize { get; set; }

        private SphereMaterialAvatarGenerator()
        {
            sphere = Vrml97Format.Import(System.IO.Path.Combine(Get.PritezaSettings.PritezaDataPath, "3dengine", "Sphere.WRL"));
            // Unlike the default generator, this size is not DPI-adjusted; callers may replace it
            // through ImageSize.
            ImageSize = new Size(64, 64);
        }

        public Image Generate(Material material)
        {
            SetMaterial(material, sphere);
            return RenderSphereImage(sphere);
        }

        /// <summary>
        /// Walks groups recursively and assigns the material to each MaterialObejct3D node; nodes
        /// of any other type are skipped.
        /// </summary>
        private static void SetMaterial(Material material, Object3D group)
        {
            MaterialObejct3D material3d = group as MaterialObejct3D;
            if (material3d != null)
                material3d.Material.Assign(material);
            else
            {
                Object3DGroup group3d = group as Object3DGroup;
                if (group3d != null)
                {
                    foreach (var item in group3d.Children)
                        SetMaterial(material, item);
                }
            }
        }

        public Image RenderSphereImage(Object3D obj)
        {
            // For a 64 by 64 ImageSize the picture is resized to 48 by 48, and adding 8 pixels per
            // side brings it back to 64 by 64.
            return ImageUtil.AddMargins(
                        ImageUtil.ResizeImage(
                            obj.BuildPicture(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ, true), 0.001),
                            ImageSize.Width - (2 * 8), ImageSize.Height - (2 * 8)),
                        8);
        }

        private static readonly SphereMaterialAvatarGenerator instance
            = new SphereMaterialAvatarGenerator();
    }
}
