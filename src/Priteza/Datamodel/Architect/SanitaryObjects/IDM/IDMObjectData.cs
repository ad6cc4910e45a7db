/*
 * Pairs an IDMObject with an order number; the constructor sets both, and both stay writable.
 */
using System;

namespace Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    [Serializable]
    public class IDMObjectData
    {
        public IDMObjectData(IDMObject idmObject, string orderNumber)
        {
            IDMObject = idmObject;
            OrderNumber = orderNumber;
        }

        public IDMObject IDMObject { get; set; }

        public string OrderNumber { get; set; }
    }
}
