namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>How an article is fixed: standing on the floor or hung on the wall.</summary>
    public enum MountingTypes
    {
        Floor,
        Wall,
        WallObsolete
    }
}
