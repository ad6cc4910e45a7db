using System;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.SanitaryObjects.IDM
{
    /// <summary>The IDM data of a sanitary object: the article and its order number.</summary>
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
