using System.Collections.Generic;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework
{
    /// <summary>The material templates and the material (texture) chosen in the material browser.</summary>
    public class MaterialsManager
    {
        public List<MaterialTemplate> TemplatesStorage { get; } = new List<MaterialTemplate>();

        /// <summary>The material the texturing tools apply, or null.</summary>
        public Material CurrentTexture { get; set; }
    }
}
