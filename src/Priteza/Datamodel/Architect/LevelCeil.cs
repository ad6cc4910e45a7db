/*
 * A LevelBounds subtype with no members of its own; it inherits the Gainsboro default material.
 */
using System;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class LevelCeil : LevelBounds
    {
    }
}
