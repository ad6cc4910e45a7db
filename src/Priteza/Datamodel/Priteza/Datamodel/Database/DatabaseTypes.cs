namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    public enum DatabaseTypes
    {
        Local,
        Online
    }
}
