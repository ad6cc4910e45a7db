namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>Which catalogue an article comes from.</summary>
    public enum SanitaryDatabaseTypes
    {
        General,
        Cabinet,
        OnlineOrder
    }
}
