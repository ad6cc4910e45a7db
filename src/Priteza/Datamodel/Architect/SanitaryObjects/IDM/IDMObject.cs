/*
 * Describes an item by an IDMTypeKeys base type, an IDMTypeKeyClass and a list of
 * IDMEquipmentTypes that starts empty. HasEquipment tests one entry. HasEquipmentsAny is true when
 * at least one given entry is in the list, and false for a null or empty argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.IDM.Enums;

namespace Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    [Serializable]
    public class IDMObject
    {
        public IDMObject(IDMTypeKeys baseType, IDMTypeKeyClass typeKeyClass)
        {
            BaseType = baseType;
            TypeKeyClass = typeKeyClass;
            Equipments = new List<IDMEquipmentTypes>();
        }

        public IDMTypeKeys BaseType { get; set; }

        public IDMTypeKeyClass TypeKeyClass { get; set; }

        public List<IDMEquipmentTypes> Equipments { get; private set; }

        public bool HasEquipment(IDMEquipmentTypes equipment)
        {
            return Equipments.Contains(equipment);
        }

        public bool HasEquipmentsAny(List<IDMEquipmentTypes> equipments)
        {
            return equipments != null && equipments.Any(Equipments.Contains);
        }
    }
}
