/*
 * Preset viewpoint for sitting in the room's bath tub, placed by the inherited SitOn helper.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SittingInBathViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Sitting in bath";

        public SittingInBathViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.BathTub;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Compared with SittingOnToiletViewpoint, this passes 900 instead of 1150 and true
            // instead of false.
            SitOn(room, faces, 900, true);
        }
    }
}
