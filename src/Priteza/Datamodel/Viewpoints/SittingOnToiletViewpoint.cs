/*
 * Preset viewpoint for sitting on the room's toilet basin, placed by the inherited SitOn helper.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SittingOnToiletViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Sitting on toilet";

        public SittingOnToiletViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.ToiletBasin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Compared with SittingInBathViewpoint, this passes 1150 instead of 900 and false
            // instead of true.
            SitOn(room, faces, 1150, false);
        }
    }
}
