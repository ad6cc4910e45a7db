/*
 * Implements ISanitary directly. Name, series and object type come from the constructor. The
 * object type lives in a readonly field with no setter, so it can't be changed afterwards.
 * DatabaseType and IDMObjectData start unset and are assigned later through their properties.
 * ToString returns Name.
 */
using System;
using Priteza.Datamodel.Architect.SanitaryObjects.IDM;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    [Serializable]
    public class SanitaryObject : ISanitary
    {
        private readonly SanitaryObjectType objectType;

        public SanitaryObject(string name, SanitaryObjectType objectType, SanitarySeries series)
        {
            Name = name;
            this.objectType = objectType;
            Series = series;
        }

        public string Name { get; set; }

        public SanitarySeries Series { get; set; }

        public SanitaryDatabaseTypes DatabaseType { get; set; }

        public IDMObjectData IDMObjectData { get; set; }

        public SanitaryObjectType GetObjectType()
        {
            return objectType;
        }

        public IDMObjectData GetIDMObjectData()
        {
            return IDMObjectData;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
