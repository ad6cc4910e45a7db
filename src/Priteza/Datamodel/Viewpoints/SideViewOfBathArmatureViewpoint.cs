/*
 * Views the bath tub from 40 degrees aside and at most 800 away, with the eye at 1300, aiming 0.8
 * half-depths behind the tub's centre at its top height.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfBathArmatureViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of bath armature";

        public SideViewOfBathArmatureViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.BathTub;

        protected override void Calculate(Room room, List<Face> faces)
        {
            ViewObject(room, faces, 40, 800, 1300, 0.8, double.NaN);
        }
    }
}
