using System.Drawing;

namespace Priteza.Datamodel.Materials
{
    /// <summary>Makes a small preview picture of a material.</summary>
    public interface IMaterialAvatarGenerator
    {
        Size ImageSize { get; set; }

        Image Generate(Material material);
    }
}
