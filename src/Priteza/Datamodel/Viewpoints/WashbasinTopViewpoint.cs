/*
 * Preset viewpoint over the room's washbasin, computed by the inherited ViewObject with a first
 * number of 0.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class WashbasinTopViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Top view of washbasin";

        public WashbasinTopViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.Basin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Matches ToiletTopViewpoint's call except for 2000 here against 1800 there.
            ViewObject(room, faces, 0, 200, 2000, 0, double.NaN);
        }
    }
}
