/*
 * Holds a mutable list of material templates and the currently chosen texture material.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework
{
    public class MaterialsManager
    {
        public List<MaterialTemplate> TemplatesStorage { get; } = new List<MaterialTemplate>();

        public Material CurrentTexture { get; set; }
    }
}
