/*
 * Looks down on the bath tub from 2200 above the floor: angle 0 and distance 300, with the target
 * at the tub's centre at top height.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class BathTopViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Top view of bath";

        public BathTopViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.BathTub;

        protected override void Calculate(Room room, List<Face> faces)
        {
            ViewObject(room, faces, 0, 300, 2200, 0, double.NaN);
        }
    }
}
