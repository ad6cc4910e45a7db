/*
 * Builds a 3D-view tool strip and keeps it in sync with its state properties. The strip holds Move
 * and Rotate mode buttons, Animate and Fly-around buttons, and a locate panel of distance, angle
 * and height boxes with an update-view toggle. The strip is built lazily on first access to
 * ToolStrip, and rebuilt if it was disposed. UpdateToolBar copies the state into the controls and
 * does nothing before the strip exists, so state may be set in any order. Clicks and committed
 * boxes change properties or raise events. The Fly-around button runs the named operation.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public class StandardToolBar3D
    {
        /// <summary>
        /// Operation name that the Fly-around button passes to Get.OperationManager.Execute.
        /// </summary>
        public const string FlyAroundRoomOperation = "void FlyAroundRoom()";

        private ToolBarTransformationModes m_transformationMode = ToolBarTransformationModes.Move;
        private bool m_locateParamsWithViewUpdate = true;
        private ToolStrip m_toolStrip;
        private ToolStripButton m_moveButton;
        private ToolStripButton m_rotateButton;
        private ToolStripButton m_animateButton;
        private ToolStripButton m_flyAroundButton;
        private ToolStripSeparator m_locateSeparator;
        private ToolStripLabel m_locateLabel;
        private ToolStripTextBox m_distanceBox;
        private ToolStripTextBox m_angleBox;
        private ToolStripTextBox m_heightBox;
        private ToolStripButton m_viewUpdateButton;

        public event EventHandler LocateParamsChangeEvent;

        public event EventHandler LocateParamsWithViewUpdateChanged;

        public event EventHandler TransformationModeChanged;

        public event EventHandler AnimateButtonClicked;

        public ToolBarTransformationModes TransformationMode
        {
            get { return m_transformationMode; }
            set
            {
                // Repeating the current value neither refreshes the strip nor raises the event.
                if (m_transformationMode == value)
                    return;
                m_transformationMode = value;
                UpdateToolBar();
                // Raised after UpdateToolBar, so handlers see the buttons already showing the new
                // mode.
                TransformationModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Set only through UpdateAnimateButton. A click on the button only raises
        /// AnimateButtonClicked, and ToolStripButton does not toggle its own check by default.
        /// </summary>
        public bool IsAnimateButtonChecked { get; private set; }

        public bool IsFlyAroundRoomButtonChecked { get; private set; }

        /// <summary>
        /// The last value given to NotifyModifierKeysChanged.
        /// </summary>
        public Keys ModifierKeys { get; private set; }

        public bool IsLocateParamsPanelVisible { get; private set; }

        public bool LocateAngleVisible { get; private set; }

        public bool LocateHeightVisible { get; private set; }

        public bool LocateOffsetVisible { get; private set; }

        /// <summary>
        /// Setting LocateDistance, LocateAngle or LocateHeight directly does not refresh the boxes
        /// until UpdateToolBar runs. A committed box sets them from the typed value.
        /// </summary>
        public double LocateDistance { get; set; }

        public double LocateAngle { get; set; }

        public double LocateHeight { get; set; }

        public bool LocateParamsWithViewUpdate
        {
            get { return m_locateParamsWithViewUpdate; }
            set
            {
                if (m_locateParamsWithViewUpdate == value)
                    return;
                m_locateParamsWithViewUpdate = value;
                UpdateToolBar();
                LocateParamsWithViewUpdateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public ToolStrip ToolStrip
        {
            get
            {
                // Building replaces every item field, so any references to items of a disposed
                // strip go stale.
                if (m_toolStrip == null || m_toolStrip.IsDisposed)
                    Build();
                return m_toolStrip;
            }
        }

        public void UpdateAnimateButton(bool isChecked)
        {
            IsAnimateButtonChecked = isChecked;
            UpdateToolBar();
        }

        public void UpdateFlyAroundRoomButton(bool isChecked)
        {
            IsFlyAroundRoomButtonChecked = isChecked;
            UpdateToolBar();
        }

        public void NotifyModifierKeysChanged(Keys modifierKeys)
        {
            ModifierKeys = modifierKeys;
        }

        public void ShowLocateParamsPanel(bool showAngle, bool showHeight, bool showOffset)
        {
            IsLocateParamsPanelVisible = true;
            LocateAngleVisible = showAngle;
            LocateHeightVisible = showHeight;
            LocateOffsetVisible = showOffset;
            UpdateToolBar();
        }

        public void HideLocateParamsPanel()
        {
            IsLocateParamsPanelVisible = false;
            UpdateToolBar();
        }

        public void UpdateToolBar()
        {
            // Before the strip exists, state is only stored, and Build applies it through its own
            // final call here.
            if (m_toolStrip == null || m_toolStrip.IsDisposed)
                return;
            m_moveButton.Checked = m_transformationMode == ToolBarTransformationModes.Move;
            m_rotateButton.Checked = m_transformationMode == ToolBarTransformationModes.Rotate;
            m_animateButton.Checked = IsAnimateButtonChecked;
            m_flyAroundButton.Checked = IsFlyAroundRoomButtonChecked;
            // The separator, label, distance box and update-view button share panel visibility.
            // The angle and height boxes also need their own flag.
            m_locateSeparator.Visible = m_locateLabel.Visible = m_distanceBox.Visible = m_viewUpdateButton.Visible = IsLocateParamsPanelVisible;
            m_angleBox.Visible = IsLocateParamsPanelVisible && LocateAngleVisible;
            m_heightBox.Visible = IsLocateParamsPanelVisible && LocateHeightVisible;
            // Formatted with the current culture to match the parsing in CreateValueBox; for
            // example, 1.5 shows as "1,5" where the comma is the decimal mark.
            m_distanceBox.Text = LocateDistance.ToString(CultureInfo.CurrentCulture);
            m_angleBox.Text = LocateAngle.ToString(CultureInfo.CurrentCulture);
            m_heightBox.Text = LocateHeight.ToString(CultureInfo.CurrentCulture);
            m_viewUpdateButton.Checked = m_locateParamsWithViewUpdate;
        }

        private void Build()
        {
            m_moveButton = new ToolStripButton("Move") { Name = "m_moveButton" };
            m_moveButton.Click += (s, e) => TransformationMode = ToolBarTransformationModes.Move;
            m_rotateButton = new ToolStripButton("Rotate") { Name = "m_rotateButton" };
            m_rotateButton.Click += (s, e) => TransformationMode = ToolBarTransformationModes.Rotate;
            m_animateButton = new ToolStripButton("Animate") { Name = "m_animateButton" };
            m_animateButton.Click += (s, e) => AnimateButtonClicked?.Invoke(this, EventArgs.Empty);
            m_flyAroundButton = new ToolStripButton("Fly around room") { Name = "m_flyAroundButton" };
            m_flyAroundButton.Click += (s, e) => Get.OperationManager.Execute(FlyAroundRoomOperation);
            m_locateSeparator = new ToolStripSeparator();
            m_locateLabel = new ToolStripLabel("Distance / angle / height:");
            m_distanceBox = CreateValueBox("m_distanceBox", v => LocateDistance = v);
            m_angleBox = CreateValueBox("m_angleBox", v => LocateAngle = v);
            m_heightBox = CreateValueBox("m_heightBox", v => LocateHeight = v);
            m_viewUpdateButton = new ToolStripButton("Update view") { Name = "m_viewUpdateButton" };
            // Flips the view-update property, which refreshes the check mark and raises its change
            // event.
            m_viewUpdateButton.Click += (s, e) => LocateParamsWithViewUpdate = !LocateParamsWithViewUpdate;

            m_toolStrip = new ToolStrip { Name = "StandardToolBar3D" };
            m_toolStrip.Items.AddRange(new ToolStripItem[]
            {
                m_moveButton, m_rotateButton, new ToolStripSeparator(), m_animateButton, m_flyAroundButton,
                m_locateSeparator, m_locateLabel, m_distanceBox, m_angleBox, m_heightBox, m_viewUpdateButton
            });
            UpdateToolBar();
        }

        private ToolStripTextBox CreateValueBox(string name, Action<double> store)
        {
            var box = new ToolStripTextBox { Name = name, Width = 60 };
            // Parses with NumberStyles.Float in the current culture, which accepts a sign,
            // decimals and exponents but not group separators. For example, "1e3" stores 1000.
            // Unparsable text is ignored, so the stored value stays unchanged and no event is
            // raised.
            EventHandler commit = (s, e) =>
            {
                double value;
                if (!double.TryParse(box.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                    return;
                store(value);
                LocateParamsChangeEvent?.Invoke(this, EventArgs.Empty);
            };
            // Commits both when focus leaves the box and when Enter is pressed.
            box.Leave += commit;
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                    commit(s, e);
            };
            return box;
        }
    }
}
