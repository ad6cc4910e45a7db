/*
 * Base class for the editor's 3D tools, on which each public entry point (accept, key, complete
 * and touch manipulation calls) forwards to a virtual hook whose default does nothing or returns a
 * permissive value, so a subclass overrides only the hooks it needs. Each instance keeps the
 * ToolManager2 it was built with and reads the view and the last recorded input state through it;
 * both come back null when that manager is null. The key handlers run the subclass hook first and
 * only then tell the 3D toolbar which modifier keys are held at that moment. ToolInputState is the
 * snapshot of mouse, modifier-key and picked-object state that the manager stores and the tools
 * read back.
 */
namespace EditorTools
{
    internal partial class ToolBase : Priteza.Framework.UI.Tools.ITool
    {
        /// <summary>
        /// Set once in the constructor and never replaced; it may be null, which is why the View
        /// and InputState getters use the null-conditional operator.
        /// </summary>
        private readonly ToolManager2 manager;

        public ToolBase(ToolManager2 manager)
        {
            this.manager = manager;
        }

        public ToolManager2 Manager
        {
            get
            {
                return manager;
            }
        }

        /// <summary>
        /// Reads the manager's PreviousTool, which is the ToolInputState last passed to
        /// ToolManager2.SetLastInputState; null until one has been stored or when there is no
        /// manager.
        /// </summary>
        protected ToolInputState InputState
        {
            get { return manager?.PreviousTool; }
        }

        protected System.Windows.Forms.MouseButtons PressedMouseButtons
        {
            get;
            private set;
        }

        protected App.RoomEditor.PickableView View
        {
            get { return manager?.View; }
        }

        /// <summary>
        /// Defaults such as default(Phase), Stage.Normal, true for IsAcceptable and
        /// AllowsInteraction, and the default cursor apply to every tool that does not override
        /// them.
        /// </summary>
        public virtual Phase ToolType
        {
            get
            {
                return default(Phase);
            }
        }

        public virtual Stage ActivationMode
        {
            get
            {
                return Stage.Normal;
            }
        }

        public virtual System.Boolean IsAcceptable
        {
            get
            {
                return true;
            }
        }

        public virtual System.Windows.Forms.Cursor ToolCursor
        {
            get
            {
                return System.Windows.Forms.Cursors.Default;
            }
        }

        public virtual System.Boolean AllowsInteraction
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Activation reaches subclasses only through the OnStart hook.
        /// </summary>
        internal void OnActivated()
        {
            OnStart();
        }

        /// <summary>
        /// The integer is passed through unchanged to HandleInput.
        /// </summary>
        internal void HandleCommand(System.Int32 zOrder)
        {
            this.HandleInput(zOrder);
        }

        /// <summary>
        /// Reset is also called directly by ToolManager2's ActiveTool setter when a tool is
        /// replaced, so cleanup placed in Reset runs on both paths.
        /// </summary>
        public virtual void OnDeactivate()
        {
            Reset();
        }

        /// <summary>
        /// Runs OnAccept and records the accept for analytics with an empty description; unlike
        /// AcceptTool it does not switch the UI back to the default tool type, so the tool can stay
        /// active.
        /// </summary>
        public void AcceptCurrent()
        {
            OnAccept();

            Priteza.Framework.Diagnostics.Analyser.UserInteractionAnalyzer.Instance.RecordTool3DAccept(this, "");
        }

        public void KeyDown(System.Windows.Forms.KeyEventArgs args)
        {
            OnKeyDown(args);
            // The modifier state comes from Control.ModifierKeys at the time of the call rather
            // than from args, so it reflects what is held after the hook has run.
            Priteza.Framework.Get.UIManager.StandardToolBar3D.NotifyModifierKeysChanged(System.Windows.Forms.Control.ModifierKeys);
        }

        public void KeyUp(System.Windows.Forms.KeyEventArgs args)
        {
            OnKeyUp(args);
            Priteza.Framework.Get.UIManager.StandardToolBar3D.NotifyModifierKeysChanged(System.Windows.Forms.Control.ModifierKeys);
        }

        public void Complete()
        {
            OnComplete();
        }

        protected virtual void OnMouseDown()
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnMouseMove()
        {
        }

        protected virtual void OnComplete()
        {
        }

        /// <summary>
        /// Order matters: the subclass commits its work in OnAccept before the UI switches to the
        /// default tool type, and the analytics record comes last.
        /// </summary>
        public void AcceptTool()
        {
            OnAccept();

            Priteza.Framework.Get.UIManager.SetDefaultToolType();
            Priteza.Framework.Diagnostics.Analyser.UserInteractionAnalyzer.Instance.RecordTool3DAccept(this, "");
        }

        public void SetAutoCapture(System.Boolean capture)
        {
        }

        #region ITool Members

        /// <summary>
        /// By default the base class offers no undo/redo: this returns false and UndoRedoManager
        /// returns null, so a subclass that supports undo should override both together.
        /// </summary>
        public virtual System.Boolean AbleToUndoRedo
        {
            get
            {
                return false;
            }
        }

        public virtual Priteza.Framework.UI.Tools.IUndoRedoSupportable UndoRedoManager
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Not virtual, so every tool reports false and subclasses cannot opt in to custom
        /// drag-drop processing.
        /// </summary>
        public System.Boolean CustomDragDropProcessing
        {
            get
            {
                return false;
            }
        }

        public virtual System.Boolean HandlesDeleteKeyItself
        {
            get
            {
                return false;
            }
        }

        public void InitializeDragDropData(System.Object sender, System.Windows.Forms.DragEventArgs dragEventArgs)
        {
        }

        #endregion

        #region Methods
        protected virtual System.Boolean CanDrag
        {
            get
            {
                return true;
            }
        }

        public virtual System.Boolean AllowsMultipleSelection()
        {
            return true;
        }

        public virtual void Reset()
        {
        }

        public virtual void OnAccept()
        {
        }

        protected virtual void OnKeyDown(System.Windows.Forms.KeyEventArgs args)
        {
        }

        protected virtual void OnKeyUp(System.Windows.Forms.KeyEventArgs args)
        {
        }
        #endregion

        #region Touch Event Helpers

        /// <summary>
        /// These three public entry points exist so that callers never invoke the protected Process
        /// hooks directly; each forwards args unchanged.
        /// </summary>
        public void OnManipulationStarted(Priteza.Framework.TouchInput.ManipulationStartedEventArgs args)
        {
            ProcessManipulationStarted(args);
        }

        public void OnManipulationDelta(Priteza.Framework.TouchInput.ManipulationDeltaEventArgs args)
        {
            ProcessManipulationDelta(args);
        }

        public void OnManipulationCompleted(Priteza.Framework.TouchInput.ManipulationCompletedEventArgs args)
        {
            ProcessManipulationCompleted(args);
        }

        protected virtual void ProcessManipulationStarted(Priteza.Framework.TouchInput.ManipulationStartedEventArgs args)
        {
        }

        protected virtual void ProcessManipulationDelta(Priteza.Framework.TouchInput.ManipulationDeltaEventArgs args)
        {
        }

        protected virtual void ProcessManipulationCompleted(Priteza.Framework.TouchInput.ManipulationCompletedEventArgs args)
        {
        }
        #endregion

        public virtual System.Boolean SupportsSnapping
        {
            get
            {
                return false;
            }
        }

        #region Analytics

        public virtual System.String InternalDescription
        {
            get;
        }
        #endregion

        /// <summary>
        /// Returns null unless a subclass supplies its own menu.
        /// </summary>
        public virtual System.Windows.Forms.ContextMenuStrip GetContextMenu()
        {
            return null;
        }

        protected virtual void OnEnter()
        {
        }

        protected virtual void OnLeave()
        {
        }

        protected virtual void OnRefresh()
        {
        }
    }

    /// <summary>
    /// Snapshot of one input event; every member except PickedObject has a private setter, so only
    /// the picked object can be replaced after construction.
    /// </summary>
    public class ToolInputState
    {
        /// <summary>
        /// The mouseButton parameter is stored as MouseButtons and may hold several flags combined.
        /// </summary>
        public ToolInputState(Priteza.Geom2D.Point2D mousePosition, System.Windows.Forms.MouseButtons mouseButton, System.Boolean ctrlKey, System.Boolean altKey, System.Boolean shiftKey, System.Object pickedObject)
        {
            MousePosition = mousePosition;
            MouseButtons = mouseButton;
            ControlKey = ctrlKey;
            AltKey = altKey;
            ShiftKey = shiftKey;
            PickedObject = pickedObject;
        }

        public Priteza.Geom2D.Point2D MousePosition
        {
            get;
            private set;
        }

        public System.Windows.Forms.MouseButtons MouseButtons
        {
            get;
            private set;
        }

        public System.Boolean ControlKey
        {
            get;
            private set;
        }

        public System.Boolean AltKey
        {
            get;
            private set;
        }

        public System.Boolean ShiftKey
        {
            get;
            private set;
        }

        public System.Object PickedObject
        {
            get;
            set;
        }
    }
}
