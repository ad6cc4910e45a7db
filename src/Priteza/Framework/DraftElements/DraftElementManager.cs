using Priteza.Datamodel.DraftElements;

namespace Priteza.Framework.DraftElements
{
    /// <summary>The draft (plan page) elements of the current work mode.</summary>
    public static class DraftElementManager
    {
        /// <summary>The plan page mode the user works in now: the current work mode category and view mode.</summary>
        public static AssociatedMode GetAssociatedMode()
        {
            return new AssociatedMode((int)Get.UIManager.GetCurrentWorkModeCategory(), (int)Get.UIManager.ViewMode);
        }
    }
}
