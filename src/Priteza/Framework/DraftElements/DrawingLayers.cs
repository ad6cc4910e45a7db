/*
 * Decides which sanitary object types are visible in a set of drawing layers.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.DraftElements
{
    public class DrawingLayers
    {
        public static readonly DrawingLayers Empty = new DrawingLayers();

        public List<SanitaryObjectType> Types { get; } = new List<SanitaryObjectType>();

        public static bool AreEmptyTypes(ICollection<SanitaryObjectType> types)
        {
            return types == null || types.Count == 0;
        }

        public bool IsVisibleRoomObjectType(SanitaryObjectType type, int viewMode)
        {
            // Null types and an empty type list both count as visible; otherwise only types in the
            // list are visible.
            return type == null || AreEmptyTypes(Types) || Types.Contains(type);
        }
    }
}
