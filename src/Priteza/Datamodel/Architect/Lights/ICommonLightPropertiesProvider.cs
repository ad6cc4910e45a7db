/*
 * Empty marker interface; Light, Sky and Sun implement it without sharing any members through it.
 */
namespace Priteza.Datamodel.Architect.Lights
{
    public interface ICommonLightPropertiesProvider
    {
    }
}
