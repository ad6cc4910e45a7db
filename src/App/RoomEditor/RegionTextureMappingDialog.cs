/*
 * A PropertiesDialog titled for texture mapping, with no behaviour of its own.
 */
using Priteza.Datamodel.Regions;

namespace App.RoomEditor
{
    public class RegionTextureMappingDialog : PropertiesDialog
    {
        public RegionTextureMappingDialog()
        {
            Text = "Texture mapping";
        }
    }
}
