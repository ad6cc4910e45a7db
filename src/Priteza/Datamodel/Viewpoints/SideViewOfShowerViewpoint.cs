/*
 * Preset viewpoint aimed at the room's shower; Calculate hands the inherited ViewObject a set of
 * fixed numbers.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfShowerViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of shower";

        public SideViewOfShowerViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Shower;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Uses EyeHeight rather than a fixed height, unlike the shower armature preset that
            // views the same object type.
            ViewObject(room, faces, 45, 1600, EyeHeight, 0.5, 1000);
        }
    }
}
