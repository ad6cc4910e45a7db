namespace Priteza.Framework.UI.Tools
{
    /// <summary>A tool's undo stack.</summary>
    public interface IUndoRedoSupportable
    {
        void Undo();

        void Redo();

        bool CanUndo();

        bool CanRedo();

        string GetUndoDescription();

        string GetRedoDescription();

        void ClearStack();

        void StorePerformedAction(IToolState state);
    }
}
