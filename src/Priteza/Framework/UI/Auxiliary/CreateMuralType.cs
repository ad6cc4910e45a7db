namespace Priteza.Framework.UI.Auxiliary
{
    /// <summary>The kind of mural a placing tool creates (the tool manager maps the tool types onto these values).</summary>
    public enum CreateMuralType
    {
        Wall = 0,
        Standard = 1,
        Corner = 2,
        Counter = 3,
        Pipe = 7,
        Shelf = 8,
        Niche = 9
    }
}
