/*
 * A project variation identified only by its changeable name.
 */
using System;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class ProjectVariationInfo
    {
        public ProjectVariationInfo(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
