/*
 * None is 0, so a default MeasurementSystem is neither International nor Imperial.
 */
namespace Priteza.Framework.Unit
{
    public enum MeasurementSystem
    {
        None,
        International,
        Imperial
    }
}
