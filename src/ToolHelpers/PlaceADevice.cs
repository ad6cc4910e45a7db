/*
 * A command that builds the aperture's geometry, adds the aperture to the current level if it is
 * not already there, makes it current and updates the walls. It then invalidates the aperture's
 * location and its owner's structure, and returns null.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.Command;
using Priteza.Framework.ModuleCommunications;

namespace ToolHelpers
{
    public class PlaceADevice : Command
    {
        private readonly Aperture m_aperture;

        public PlaceADevice(Aperture aperture) : base("Place aperture")
        {
            m_aperture = aperture;
        }

        protected override Command Execute()
        {
            m_aperture.ConstructGeometry();
            Level level = Get.CurLevel;
            if (level != null)
            {
                // The Contains check means running the command again does not add the aperture a
                // second time.
                if (!level.Apertures.Contains(m_aperture))
                    level.Apertures.Add(m_aperture);
                level.Apertures.Current = m_aperture;
                level.UpdateWalls();
            }
            ChangeManager.Invalidate(m_aperture, ChangeAspect.Location);
            ChangeManager.Invalidate(m_aperture.Owner, ChangeAspect.Structure);
            return null;
        }
    }
}
