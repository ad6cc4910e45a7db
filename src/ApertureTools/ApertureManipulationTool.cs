/*
 * An abstract generic editor tool for aperture geometry. Subclasses supply the anchor point, the
 * dimensions and the aperture to create, while this base runs the shared mouse and lifecycle flow.
 * A mouse down takes the anchor from the subclass, calls UpdateIndicatorPosition(true) and then
 * shows the indication window. Deactivate hides that window, and Reset clears the anchor.
 */
using EditorTools;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Framework;
using Priteza.Framework.UI;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using WPFControls.Controls;
using System.Windows;
using System.Windows.Forms;

namespace ApertureTools {
    internal abstract partial class ApertureManipulationTool<T> : ToolBase
    where T : TransformableGeometry {
        #region Fields

        protected T Aperture;
        private readonly System.Windows.Forms.Cursor m_Cursor;
        private Point2D m_BPPosition;
        protected const double DefaultSize = 150;
        protected readonly ObjectOpeningIndicationWindow IndicationWindow;

        #endregion

        #region Methods

        /// <summary>
        /// NaN marks that no anchor has been taken yet; it is cleared before the base reset so the
        /// next mouse down starts without an old anchor.
        /// </summary>
        public override void Reset() {
            AnchorPoint = Point2D.NaN;
            base.Reset();
        }

        protected abstract Point2D GetAnchorPoint();
        protected abstract void GetDimensions(out double x, out double y, out double gap);
        protected abstract Aperture CreateAperture();

        protected virtual void OnActivating() {

        }

        /// <summary>
        /// Multiple selection is allowed in every work mode except Viewer.
        /// </summary>
        public override bool AllowsMultipleSelection() {
            return Get.UIManager.WorkMode != WorkModes.Viewer;
        }

        protected override void OnMouseDown() {
            base.OnMouseDown();
            AnchorPoint = GetAnchorPoint();
            UpdateIndicatorPosition(true);
            IndicationWindow.Show();
        }

        public override void Deactivate() {
            // The finally block runs base deactivation even if hiding the window throws.
            try {
                if (IndicationWindow.IsVisible)
                    IndicationWindow.Hide();
            }
            finally {
                base.Deactivate();
            }
        }
        #endregion

        #region Properties

        public override string InternalDescription => "ApertureManipulationTool";

        public override System.Windows.Forms.Cursor ToolCursor => m_Cursor;

        protected Point2D AnchorPoint {
            get => m_BPPosition;
            private set => m_BPPosition = value;
        }



        #endregion
    }
}
