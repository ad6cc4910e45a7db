/*
 * Builds the draft-element mode key from the UI's current work mode category and view mode, both
 * stored as integers.
 */
using Priteza.Datamodel.DraftElements;

namespace Priteza.Framework.DraftElements
{
    public static class DraftElementManager
    {
        public static AssociatedMode GetAssociatedMode()
        {
            return new AssociatedMode((int)Get.UIManager.GetCurrentWorkModeCategory(), (int)Get.UIManager.ViewMode);
        }
    }
}
