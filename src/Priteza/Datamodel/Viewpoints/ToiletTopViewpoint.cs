/*
 * Preset viewpoint over the room's toilet basin, computed by the inherited ViewObject with a first
 * number of 0.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class ToiletTopViewpoint : AutoViewpointEx
    {
        public static string DEFAULT_NAME = "Top view of toilet";

        public ToiletTopViewpoint() : base(DEFAULT_NAME)
        {
        }

        protected override SanitarySubCategoryTypes? ViewedObject => SanitarySubCategoryTypes.ToiletBasin;

        protected override void Calculate(Room room, List<Face> faces)
        {
            // Matches WashbasinTopViewpoint's call except for 1800 here against 2000 there.
            ViewObject(room, faces, 0, 200, 1800, 0, double.NaN);
        }
    }
}
