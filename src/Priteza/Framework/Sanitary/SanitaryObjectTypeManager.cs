/*
 * Classifies sanitary objects by subcategory and derives a snap point from that subcategory; the
 * shared Instance serves both.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Geom2D;

namespace Priteza.Framework.Sanitary
{
    public class SanitaryObjectTypeManager
    {
        public static SanitaryObjectTypeManager Instance { get; } = new SanitaryObjectTypeManager();

        public SanitarySubCategoryTypes GetObjectSubcategory(ISanitary sanitary)
        {
            SanitaryObjectType type = sanitary?.GetObjectType();
            // An object that is null or has no type falls into Other.
            return type == null ? SanitarySubCategoryTypes.Other : type.SubCategory;
        }

        public Point2D GetSnapPoint(RoomObject roomObject, object connector)
        {
            // A room object without a sanitary object gets no snap point, signalled by
            // Point2D.NaN.
            if (roomObject?.SanitaryObject == null)
                return Point2D.NaN;
            switch (GetObjectSubcategory(roomObject.SanitaryObject))
            {
                case SanitarySubCategoryTypes.Basin:
                case SanitarySubCategoryTypes.ToiletBasin:
                case SanitarySubCategoryTypes.Bidet:
                case SanitarySubCategoryTypes.Urinal:
                    // Basins, toilet basins, bidets and urinals snap at half their width with y
                    // zero, so width 60 gives (30, 0).
                    return new Point2D(roomObject.Width / 2, 0);
                default:
                    return Point2D.NaN;
            }
        }
    }
}
