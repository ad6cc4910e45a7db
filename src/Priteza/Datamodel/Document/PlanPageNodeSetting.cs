/*
 * Holds a list of room elements marked hidden; Document keeps one per AssociatedMode.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class PlanPageNodeSetting
    {
        public List<RoomElement> HiddenRoomElements { get; set; }
    }
}
