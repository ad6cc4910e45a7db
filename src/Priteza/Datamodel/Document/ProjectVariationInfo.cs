using System;

namespace Priteza.Datamodel.Document
{
    /// <summary>One variation (alternative design) of a project.</summary>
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
