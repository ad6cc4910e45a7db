/*
 * Shows or hides the level ceiling and every room ceiling of a level, registers each change with
 * ChangeManager and, when asked, performs the update afterwards. A null level, including a missing
 * current level, does nothing.
 */
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Datamodel.Viewpoints
{
    public static class CeilingVisibility
    {
        public static void SetVisibility(Level level, bool visible)
        {
            // This overload always updates views and passes no sender.
            SetVisibility(level, visible, true, null);
        }

        public static void SetCurrentLevelCeilingVisibility(bool visible, bool updateViews, object sender)
        {
            SetVisibility(Get.CurLevel, visible, updateViews, sender);
        }

        public static void SetVisibility(Level level, bool visible, bool updateViews, object sender)
        {
            if (level == null)
                return;
            level.Ceil.Visible = visible;
            ChangeManager.Invalidate(sender, level.Ceil, ChangeAspect.Visible);
            foreach (Room room in level.Rooms)
            {
                room.Ceil.Visible = visible;
                ChangeManager.Invalidate(sender, room.Ceil, ChangeAspect.Visible);
            }
            // All invalidations are registered before the single PerformUpdate call.
            if (updateViews)
                ChangeManager.PerformUpdate();
        }
    }
}
