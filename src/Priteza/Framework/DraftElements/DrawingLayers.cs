using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.DraftElements
{
    /// <summary>Which kinds of room objects a view draws: the sanitary object types listed in Types (none listed: all).</summary>
    public class DrawingLayers
    {
        public static readonly DrawingLayers Empty = new DrawingLayers();

        public List<SanitaryObjectType> Types { get; } = new List<SanitaryObjectType>();

        public static bool AreEmptyTypes(ICollection<SanitaryObjectType> types)
        {
            return types == null || types.Count == 0;
        }

        /// <summary>True when an object of the type is drawn (objects without a type always are).</summary>
        public bool IsVisibleRoomObjectType(SanitaryObjectType type, int viewMode)
        {
            return type == null || AreEmptyTypes(Types) || Types.Contains(type);
        }
    }
}
