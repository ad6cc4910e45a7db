using System;

namespace Priteza.Datamodel.Architect
{
    /// <summary>The slab above a level; hiding it opens the view into the rooms from above.</summary>
    [Serializable]
    public class LevelCeil : LevelBounds
    {
    }
}
