/*
 * A do-nothing undo/redo support. It stores no actions, undo and redo have no effect, both Can
 * checks return false and both descriptions are empty. Callers can hold it where no history should
 * be kept.
 */
using Priteza.Datamodel.Details.Controls;
using Priteza.Framework;
using Priteza.Framework.Resources;
using Priteza.Framework.UI.Tools;

namespace EditorTools
{
    internal class EmptyUndoRedoSupport : IUndoRedoSupportable
    {
        public void Undo()
        {}

        public void Redo()
        {}

        public bool CanUndo()
        {
            return false;
        }

        public bool CanRedo()
        {
            return false;
        }

        public string GetUndoDescription()
        {
            return string.Empty;
        }

        public string GetRedoDescription()
        {
            return string.Empty;
        }

        public void ClearStack()
        {
        }

        /// <summary>
        /// Discards the state it is given; nothing is recorded for later undo.
        /// </summary>
        public void StorePerformedAction(IToolState state)
        {
         }
    }
}
