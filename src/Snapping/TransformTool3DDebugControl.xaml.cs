namespace Snapping
{
    /// <summary>
    /// Interaction logic for TransformTool3DDebugControl.xaml
    /// </summary>
    public partial class TransformTool3DDebugControl
    {
        /// <summary>
        /// Loads the XAML-defined content before the control is used.
        /// </summary>
        public TransformTool3DDebugControl()
        {
            InitializeComponent();
        }
    }
}
