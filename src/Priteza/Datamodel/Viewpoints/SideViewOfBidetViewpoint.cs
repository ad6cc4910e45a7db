/*
 * Views the bidet from 50 degrees aside and at most 1300 away, at EyeHeight, aiming at its centre
 * at top height.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfBidetViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of bidet";

        public SideViewOfBidetViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Bidet;

        protected override void Calculate(Room room, List<Face> faces)
        {
            ViewObject(room, faces, 50, 1300, EyeHeight, 0, double.NaN);
        }
    }
}
