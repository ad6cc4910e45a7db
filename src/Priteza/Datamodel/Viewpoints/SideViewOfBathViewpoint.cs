/*
 * Views the bath tub from 45 degrees aside and at most 1600 away, at EyeHeight, aiming at its
 * centre at top height.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfBathViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of bath";

        public SideViewOfBathViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.BathTub;

        protected override void Calculate(Room room, List<Face> faces)
        {
            ViewObject(room, faces, 45, 1600, EyeHeight, 0, double.NaN);
        }
    }
}
