using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Document
{
    /// <summary>What a plan page of one work mode shows: the room elements hidden on it.</summary>
    [Serializable]
    public class PlanPageNodeSetting
    {
        public PlanPageNodeSetting()
        {
            HiddenRoomElements = new List<RoomElement>();
        }

        public List<RoomElement> HiddenRoomElements { get; set; }
    }
}
