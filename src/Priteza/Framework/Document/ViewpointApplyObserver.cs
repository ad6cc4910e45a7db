using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework.Document
{
    /// <summary>Applies the view settings that go with a viewpoint: whether the level's ceiling is drawn.</summary>
    public static class ViewpointApplyObserver
    {
        /// <summary>Shows or hides the ceiling of <paramref name="level"/> (null: the current level); redraws the views if asked.</summary>
        public static void ApplyViewpointSettings(bool ceilingVisible, bool updateViews, Level level)
        {
            CeilingVisibility.SetVisibility(level ?? Get.CurLevel, ceilingVisible, updateViews, null);
        }
    }
}
