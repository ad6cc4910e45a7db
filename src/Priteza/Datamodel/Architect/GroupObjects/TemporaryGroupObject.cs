using System;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>A group made up only to copy several elements together (the clipboard's content); it is pasted as its children.</summary>
    [Serializable]
    public class TemporaryGroupObject : GroupObject
    {
    }
}
