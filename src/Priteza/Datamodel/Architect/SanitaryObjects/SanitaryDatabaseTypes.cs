/*
 * Three values naming kinds of sanitary database: general, cabinet and online order.
 */
namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public enum SanitaryDatabaseTypes
    {
        General,
        Cabinet,
        OnlineOrder
    }
}
