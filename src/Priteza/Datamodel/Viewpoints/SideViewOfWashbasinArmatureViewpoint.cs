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
    public class SideViewOfWashbasinArmatureViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of washbasin armature";

        public SideViewOfWashbasinArmatureViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Basin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // The only side preset here with 0.8 as its fourth number; like the toilet and
            // washbasin side presets, it ends with double.NaN.
            ViewObject(room, faces, 40, 700, 1400, 0.8, double.NaN);
        }
    }
}
