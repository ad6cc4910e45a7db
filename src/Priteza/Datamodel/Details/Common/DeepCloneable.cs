namespace Priteza.Datamodel.Details.Common
{
    /// <summary>An object that can make a full copy of itself (sub-objects copied too).</summary>
    public interface DeepCloneable
    {
        object DeepClone();
    }
}
