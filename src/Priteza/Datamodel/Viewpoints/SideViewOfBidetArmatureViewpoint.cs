/*
 * Views the bidet from 40 degrees aside and at most 700 away, with the eye at 1200, aiming 0.7
 * half-depths behind its centre at its top height.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfBidetArmatureViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of bidet armature";

        public SideViewOfBidetArmatureViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Bidet;

        protected override void Calculate(Room room, List<Face> faces)
        {
            ViewObject(room, faces, 40, 700, 1200, 0.7, double.NaN);
        }
    }
}
