/*
 * A named template whose text form is its Name, null when unset.
 */
using System;

namespace Priteza.Datamodel.Materials
{
    [Serializable]
    public class MaterialTemplate
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
