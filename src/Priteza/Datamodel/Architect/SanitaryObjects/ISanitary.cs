using Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>The catalogue data of a sanitary object (or other article) a room object was made from.</summary>
    public interface ISanitary
    {
        string Name { get; }

        /// <summary>The series of the catalogue the article belongs to.</summary>
        SanitarySeries Series { get; }

        SanitaryDatabaseTypes DatabaseType { get; }

        SanitaryObjectType GetObjectType();

        /// <summary>The IDM catalogue data (null for articles that do not come from an IDM catalogue).</summary>
        IDMObjectData GetIDMObjectData();
    }
}
