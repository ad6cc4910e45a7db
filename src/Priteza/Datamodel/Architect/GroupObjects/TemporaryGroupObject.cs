/*
 * A GroupObject subtype with no members of its own.
 */
using System;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    [Serializable]
    public class TemporaryGroupObject : GroupObject
    {
    }
}
