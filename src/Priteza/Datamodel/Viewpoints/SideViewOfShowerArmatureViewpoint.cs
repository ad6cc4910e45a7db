/*
 * Preset viewpoint aimed at the room's shower, placed by the inherited ViewObject from its own
 * fixed numbers.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class SideViewOfShowerArmatureViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Side view of shower armature";

        public SideViewOfShowerArmatureViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Shower;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Shares 35, 1500 and 1 with the flush preset; only 900 and 1100 differ, so each
            // preset can be tuned on its own.
            ViewObject(room, faces, 35, 900, 1500, 1, 1100);
        }
    }
}
