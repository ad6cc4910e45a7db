/*
 * Defines what a sanitary item exposes: name, series, database type, object type and
 * IDMObjectData.
 */
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    public interface ISanitary
    {
        string Name { get; }

        SanitarySeries Series { get; }

        SanitaryDatabaseTypes DatabaseType { get; }

        SanitaryObjectType GetObjectType();

        IDMObjectData GetIDMObjectData();
    }
}
