/*
 * Preset viewpoint aimed at the room's washbasin, computed by the inherited ViewObject from fixed
 * numbers.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfWashBasin : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of washbasin";

        public SideViewOfWashBasin() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Basin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Differs from SideViewOfToiletViewpoint's call only in its first number, 45 against
            // 50.
            ViewObject(room, faces, 45, 1300, EyeHeight, 0, double.NaN);
        }
    }
}
