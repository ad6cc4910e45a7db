using System;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.DraftElements
{
    /// <summary>An element of a plan drawing (dimension, text, line) that is not part of the 3D room.</summary>
    [Serializable]
    public class DraftElement : AbstractChild
    {
        public AssociatedMode Mode { get; set; }
    }
}
