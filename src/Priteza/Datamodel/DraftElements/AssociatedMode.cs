/*
 * An equality key of a work-mode category and a view mode, both fixed at construction; Document
 * keys its plan page settings by it.
 */
using System;

namespace Priteza.Datamodel.DraftElements
{
    [Serializable]
    public sealed class AssociatedMode : IEquatable<AssociatedMode>
    {
        public AssociatedMode(int workModeCategory, int viewMode)
        {
            WorkModeCategory = workModeCategory;
            ViewMode = viewMode;
        }

        public int WorkModeCategory { get; private set; }

        public int ViewMode { get; private set; }

        public bool Equals(AssociatedMode other)
        {
            // Null never equals a mode; two modes are equal when both numbers match.
            return other != null && other.WorkModeCategory == WorkModeCategory && other.ViewMode == ViewMode;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as AssociatedMode);
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so (1, 2) hashes to 397 ^ 2 = 399; equal
            // pairs always give equal hashes.
            return WorkModeCategory * 397 ^ ViewMode;
        }
    }
}
