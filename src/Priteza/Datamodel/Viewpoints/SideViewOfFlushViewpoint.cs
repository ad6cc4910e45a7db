/*
 * Preset viewpoint aimed at the room's toilet basin; its only behaviour is to hand fixed numbers
 * to the inherited ViewObject.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfFlushViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of flush";

        public SideViewOfFlushViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.ToiletBasin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Unlike SideViewOfToiletViewpoint, this passes a fixed 1500 instead of EyeHeight and
            // 1050 instead of double.NaN.
            ViewObject(room, faces, 35, 1000, 1500, 1, 1050);
        }
    }
}
