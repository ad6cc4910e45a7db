using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// Shows or hides walls in the views: hidden by the user (<see cref="HideElement"/>, sets Wall.Hidden) or only
    /// for the moment, for a viewpoint or an animation (<see cref="SetVisibility"/>, leaves Hidden alone).
    /// </summary>
    public static class WallVisibility
    {
        /// <summary>The user hides the wall (or shows it again); the wall's apertures follow it.</summary>
        public static void HideElement(Wall wall, bool hide, object sender)
        {
            if (wall == null)
                return;
            wall.Hidden = hide;
            SetVisibility(wall, !hide, sender, true, null);
        }

        /// <summary>
        /// Sets whether the wall is drawn; a wall the user hid stays hidden unless <paramref name="evenIfHidden"/>.
        /// The walls whose visibility changed are added to <paramref name="changed"/> when given; the caller then
        /// brings the views up to date (ChangeManager.PerformUpdate) once for all of them.
        /// </summary>
        public static void SetVisibility(Wall wall, bool visible, object sender, bool evenIfHidden, IList<Wall> changed)
        {
            if (wall == null || (visible && wall.Hidden && !evenIfHidden) || wall.Visible == visible)
                return;
            wall.Visible = visible;
            changed?.Add(wall);
            ChangeManager.Invalidate(sender, wall, ChangeAspect.Visible);
            foreach (Aperture aperture in wall.Level?.Apertures.Where(a => a.Owner == wall) ?? Enumerable.Empty<Aperture>())
            {
                aperture.Visible = visible;
                ChangeManager.Invalidate(sender, aperture, ChangeAspect.Visible);
            }
            if (changed == null)
                ChangeManager.PerformUpdate();
        }

        /// <summary>The name MoviGenerator uses for <see cref="SetVisibility"/>.</summary>
        public static void SetWallVisibility(Wall wall, bool visible, object sender, bool evenIfHidden, IList<Wall> changed)
        {
            SetVisibility(wall, visible, sender, evenIfHidden, changed);
        }
    }
}
