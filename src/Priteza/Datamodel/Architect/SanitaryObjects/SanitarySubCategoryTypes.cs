/*
 * Enumerates sanitary object subcategories, with Other as the default zero value.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public enum SanitarySubCategoryTypes
    {
        Other,
        Basin,
        Cabinet,
        ToiletBasin,
        Bidet,
        Urinal,
        Hanging,
        Shower,
        BathTub
    }
}
