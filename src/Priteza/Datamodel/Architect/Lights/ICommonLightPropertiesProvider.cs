namespace Priteza.Datamodel.Architect.Lights
{
    /// <summary>A light source the 3D view and the exporters accept (lights of the document, the sun, the sky).</summary>
    public interface ICommonLightPropertiesProvider
    {
    }
}
