/*
 * Applies ceiling visibility to a level and optionally updates the views; the current level is
 * used when none is given.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document
{
    public static class ViewpointApplyObserver
    {
        public static void ApplyViewpointSettings(bool ceilingVisible, bool updateViews, Level level)
        {
            CeilingVisibility.SetVisibility(level ?? Get.CurLevel, ceilingVisible, updateViews, null);
        }
    }
}
