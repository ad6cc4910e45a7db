/*
 * Exposes a debug view for transform tools: GetControl creates one TransformTool3DDebugControl on
 * first call and returns that same instance afterwards, the header is an empty string, the update
 * type is the enum default and UpdateData does nothing.
 */
using System;
using System.Windows.Controls;
using WPFControls.Utils.Debugging;

namespace Snapping
{
    internal sealed class TransformToolDebugProvider : IDebugProvider
    {
        private readonly EditorTools.IPositionable positionable;
        private TransformTool3DDebugControl control;

        public TransformToolDebugProvider(EditorTools.IPositionable positionable)
        {
            this.positionable = positionable;
        }

        public UpdateInitiateType UpdateInitiateType
        {
            get { return default(UpdateInitiateType); }
        }

        public string Header
        {
            get { return String.Empty; }
        }

        public UserControl GetControl()
        {
            return control ?? (control = new TransformTool3DDebugControl());
        }

        public void UpdateData()
        {
        }
    }
}
