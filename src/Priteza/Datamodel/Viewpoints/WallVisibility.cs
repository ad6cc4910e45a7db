/*
 * Shows and hides walls together with the apertures they own, reporting each change to
 * ChangeManager. HideElement also sets the wall's Hidden flag, which otherwise blocks
 * SetVisibility from showing the wall.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Datamodel.Viewpoints
{
    public static class WallVisibility
    {
        public static void HideElement(Wall wall, bool hide, object sender)
        {
            if (wall == null)
                return;
            wall.Hidden = hide;
            SetVisibility(wall, !hide, sender, true, null);
        }

        public static void SetVisibility(Wall wall, bool visible, object sender, bool evenIfHidden, IList<Wall> changed)
        {
            // This is a no-op for a null wall, for an unchanged state, and for showing a Hidden
            // wall unless evenIfHidden is set.
            if (wall == null || (visible && wall.Hidden && !evenIfHidden) || wall.Visible == visible)
                return;
            wall.Visible = visible;
            changed?.Add(wall);
            ChangeManager.Invalidate(sender, wall, ChangeAspect.Visible);
            // Apertures follow only on a real change, and a wall without a level has none.
            foreach (Aperture aperture in wall.Level?.Apertures.Where(a => a.Owner == wall) ?? Enumerable.Empty<Aperture>())
            {
                aperture.Visible = visible;
                ChangeManager.Invalidate(sender, aperture, ChangeAspect.Visible);
            }
            // Passing a changed list batches the work, and the caller must then call PerformUpdate
            // itself.
            if (changed == null)
                ChangeManager.PerformUpdate();
        }

        public static void SetWallVisibility(Wall wall, bool visible, object sender, bool evenIfHidden, IList<Wall> changed)
        {
            SetVisibility(wall, visible, sender, evenIfHidden, changed);
        }
    }
}
