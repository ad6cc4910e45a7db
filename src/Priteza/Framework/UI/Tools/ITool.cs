using System.Windows.Forms;

namespace Priteza.Framework.UI.Tools
{
    /// <summary>An editing tool as the framework sees it: its undo support and its handling of drag-and-drop and Delete.</summary>
    public interface ITool
    {
        bool AbleToUndoRedo { get; }

        IUndoRedoSupportable UndoRedoManager { get; }

        bool CustomDragDropProcessing { get; }

        bool HandlesDeleteKeyItself { get; }

        void InitializeDragDropData(object sender, DragEventArgs dragEventArgs);
    }
}
