/*
 * Deletes the current aperture from the current level's aperture list, then invalidates the
 * structure of both the aperture's owner and the level. It is offered only while editing is
 * allowed and an aperture is current.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class WorkModeRule : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return IsEditingAllowed() && Get.CurAperture != null;
        }

        public override string DisplayName()
        {
            return FrameworkStrings.DELETE;
        }

        protected override void Run()
        {
            Aperture aperture = Get.CurAperture;
            Get.CurLevel.Apertures.Remove(aperture);
            ChangeManager.Invalidate(this, aperture.Owner, ChangeAspect.Structure);
            ChangeManager.Invalidate(this, Get.CurLevel, ChangeAspect.Structure);
        }
    }
}
