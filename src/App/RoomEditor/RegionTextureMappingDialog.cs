using Priteza.Datamodel.Regions;

namespace App.RoomEditor
{
    /// <summary>Sets how the texture of a textured region is mapped: the material's texture size and parameters.</summary>
    public class RegionTextureMappingDialog : PropertiesDialog
    {
        public RegionTextureMappingDialog()
        {
            Text = "Texture mapping";
        }

        public bool ShowDialog(TexturedRegion region)
        {
            return region?.Material != null && Edit(region.Material, region.Surface?.Construction ?? (object)region);
        }
    }
}
