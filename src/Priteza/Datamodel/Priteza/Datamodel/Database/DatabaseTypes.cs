namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    /// <summary>Where a catalogue comes from.</summary>
    public enum DatabaseTypes
    {
        Local,
        Online
    }
}
