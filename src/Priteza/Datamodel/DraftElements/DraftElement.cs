/*
 * A tree child type that adds nothing to AbstractChild.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.DraftElements
{
    [Serializable]
    public class DraftElement : AbstractChild
    {
    }
}
