/*
 * Static helpers that resize an aperture and that make an aperture, roof dormer or wall the
 * current element of the current level. Each Select method returns silently on a null element or
 * when no level is open. Otherwise it sets the level's Current and then goes through Updated,
 * which invalidates the element's GUI aspect and runs an update at once.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework
{
    public static class ApertureDimensioner
    {
        public static void Apply(Aperture aperture, double distance, double mountingHeight)
        {
            aperture.Distance = distance;
            aperture.MountingHeight = mountingHeight;
            // Geometry is rebuilt only after both values are set, and before the location and
            // owner-structure invalidations below.
            aperture.ConstructGeometry();
            ChangeManager.Invalidate(aperture, ChangeAspect.Location);
            ChangeManager.Invalidate(aperture.Owner, ChangeAspect.Structure);
        }

        public static Aperture FindSillAperture(WindowSillMural sill)
        {
            return sill?.Aperture;
        }

        public static bool IsWindowType(ApertureTypes type)
        {
            return type == ApertureTypes.Window || type == ApertureTypes.WindowHole;
        }

        public static void SelectAperture(Aperture aperture, bool multiselection)
        {
            Level level = Get.CurLevel;
            if (aperture == null || level == null)
            {
                return;
            }
            // Without multiselection the previous selection is dropped. The Contains check keeps
            // the list free of duplicates, and Current is set even when the aperture was already
            // selected.
            if (!multiselection)
            {
                level.Apertures.Selected.Clear();
            }
            if (!level.Apertures.Selected.Contains(aperture))
            {
                level.Apertures.Selected.Add(aperture);
            }
            level.Apertures.Current = aperture;
            Updated(aperture);
        }

        public static void SelectDormer(RoofDormer dormer)
        {
            Level level = Get.CurLevel;
            if (dormer == null || level == null)
            {
                return;
            }
            level.RoofDormers.Current = dormer;
            Updated(dormer);
        }

        public static void SelectBevel(RoofBevel bevel)
        {
            // A null bevel passes a null wall, which SelectWall ignores.
            SelectWall(bevel?.Wall);
        }

        public static void SelectWall(Wall wall)
        {
            Level level = Get.CurLevel;
            if (wall == null || level == null)
            {
                return;
            }
            level.Walls.Current = wall;
            Updated(wall);
        }

        private static void Updated(object element)
        {
            ChangeManager.Invalidate(element, ChangeAspect.Gui);
            ChangeManager.PerformUpdate();
        }
    }
}
