/*
 * Puts the material from GetRegionMaterial on a region. Pasting requires a texture on the
 * clipboard. The region is reused if it is already textured, otherwise replaced or covered by a
 * new TexturedRegion; then the material is set and the construction is invalidated.
 */
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D.Shapes;

namespace PlaceTools
{
    internal sealed partial class TexturingRegionTool
    {
        public override bool CanActivate()
        {
            return !FromClipboard || Priteza.Framework.Clipboard.Clipboard.GetDataReference()?.Object is Priteza.Framework.Clipboard.ClipboardTexture;
        }

        protected override void ApplyToRegion(Region region)
        {
            AffineTransform uvMatrix;
            RegionMaterial material = GetRegionMaterial(out uvMatrix);
            if (material == null)
                return;
            TexturedRegion textured = LayOnRegion(region, () => new TexturedRegion(material));
            if (textured == null)
                return;
            // Also assigns the material when LayOnRegion returned an existing textured region,
            // which it does without calling the factory.
            textured.Material = material;
            ChangeManager.Invalidate(this, textured.Surface?.Construction, ChangeAspect.Graphical);
        }
    }
}
