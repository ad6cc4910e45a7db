/*
 * Two database kinds, Local and Online, that SanitaryDatabaseFilters records through SetDBType.
 */
namespace Priteza.Datamodel.Database
{
    public enum DatabaseTypes
    {
        Local,
        Online
    }
}
