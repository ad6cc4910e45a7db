/*
 * Preset viewpoint aimed at the room's toilet basin, computed by the inherited ViewObject from
 * fixed numbers.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfToiletViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of toilet";

        public SideViewOfToiletViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.ToiletBasin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Passes double.NaN as the last number where the flush preset for the same object type
            // passes 1050.
            ViewObject(room, faces, 50, 1300, EyeHeight, 0, double.NaN);
        }
    }
}
