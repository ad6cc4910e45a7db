/*
 * Button that picks its image from up to four icons according to its state, and draws a sunken 3D
 * border while checked. The icon setters, Enabled changes and the mouse enter, leave, down and up
 * handlers all funnel into UpdateImage. UpdateImage chooses one icon, converts it to a bitmap the
 * button owns, and disposes the previous bitmap. Clicking toggles Checked when AutoCheck is on,
 * and Description puts its text into one tooltip shared by every instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.Skin.Controls
{
    public enum BorderStyles
    {
        None,
        ThreeD,
        Etched,
        Solid_1px
    }

    public enum ButtonStyles
    {
        Default,
        Standard,
        XBar,
        Tools,
        Office2003,
        Office2003NoBorders,
        Advanced,
        Explorer,
        ITunes
    }

    public class AdvancedButton : Button
    {
        /// <summary>
        /// One tooltip for all buttons, created on the first non-empty Description; each button
        /// registers its own text on it.
        /// </summary>
        private static ToolTip s_toolTip;

        private Icon m_icon;
        private Icon m_iconMouseOver;
        private Icon m_iconMouseDown;
        private Icon m_disabledIcon;
        private bool m_checked;
        private bool m_mouseOver;
        private bool m_mouseDown;
        private string m_description = string.Empty;
        /// <summary>
        /// Bitmap made from the chosen icon; the button owns it and disposes it when it is replaced
        /// or on Dispose.
        /// </summary>
        private Bitmap m_iconImage;

        public bool AdvancedMode { get; set; }
        public bool IgnoreSkin { get; set; }
        public bool ShowDialogIndicator { get; set; }
        public bool ShowSettingsIndicator { get; set; }
        public bool TextAntiAlias { get; set; }
        public int TextOffset { get; set; }
        public Color BackColorGradient { get; set; }
        public Color BottomColorGradient { get; set; }
        public Color DarkShadeColor { get; set; }
        public Color ForeColorGradient { get; set; }
        public BorderStyles BorderStyleLeft { get; set; }
        public BorderStyles BorderStyleRight { get; set; }
        public Orientation Orientation { get; set; }
        public ButtonStyles Style { get; set; }

        public bool AutoCheck { get; set; }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                if (m_checked != value)
                {
                    m_checked = value;
                    Invalidate();
                }
            }
        }

        public string Description
        {
            get { return m_description; }
            set
            {
                // Null becomes empty. An empty text clears this button's tip once the tooltip
                // exists, and creates nothing before it exists.
                m_description = value ?? string.Empty;
                if (s_toolTip == null && m_description.Length > 0)
                    s_toolTip = new ToolTip();
                s_toolTip?.SetToolTip(this, m_description);
            }
        }

        public Icon Icon
        {
            get { return m_icon; }
            set { m_icon = value; UpdateImage(); }
        }

        public Icon IconMouseOver
        {
            get { return m_iconMouseOver; }
            set { m_iconMouseOver = value; UpdateImage(); }
        }

        public Icon IconMouseDown
        {
            get { return m_iconMouseDown; }
            set { m_iconMouseDown = value; UpdateImage(); }
        }

        public Icon DisabledIcon
        {
            get { return m_disabledIcon; }
            set { m_disabledIcon = value; UpdateImage(); }
        }

        /// <summary>
        /// Priority runs disabled, then pressed, then hovered, then normal, and a state counts only
        /// when its icon is set. For example, a pressed button with no pressed icon but with a
        /// hover icon and the mouse over it shows the hover icon.
        /// </summary>
        private void UpdateImage()
        {
            Icon icon = m_icon;
            if (!Enabled && m_disabledIcon != null)
                icon = m_disabledIcon;
            else if (m_mouseDown && m_iconMouseDown != null)
                icon = m_iconMouseDown;
            else if (m_mouseOver && m_iconMouseOver != null)
                icon = m_iconMouseOver;

            // Nothing to show and nothing shown, so Image is left untouched.
            if (icon == null && m_iconImage == null)
                return;
            Bitmap old = m_iconImage;
            m_iconImage = icon?.ToBitmap();
            // The new bitmap is assigned before the old one is disposed, so the button never holds
            // a disposed image.
            Image = m_iconImage;
            old?.Dispose();
            // Puts the image above the text when the button is at least twice the image height.
            // Height 40 with a 16-pixel image gives 40 >= 32, so the image goes above; height 24
            // puts the image before the text.
            if (Image != null && !string.IsNullOrEmpty(Text))
                TextImageRelation = Height >= 2 * Image.Height ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
        }

        protected override void OnClick(EventArgs e)
        {
            // Toggled before base.OnClick so that Click handlers already see the new state.
            if (AutoCheck)
                Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after the base paint so that the sunken border lies on top.
            if (m_checked)
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateImage();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            m_mouseOver = true;
            // The flag is always kept current, but the image is rebuilt only when a hover icon
            // exists; the down and up handlers follow the same pattern with the pressed icon.
            if (m_iconMouseOver != null)
                UpdateImage();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            m_mouseOver = false;
            if (m_iconMouseOver != null)
                UpdateImage();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            m_mouseDown = true;
            if (m_iconMouseDown != null)
                UpdateImage();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_mouseDown = false;
            if (m_iconMouseDown != null)
                UpdateImage();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes this button from the shared tooltip, which outlives any single button.
                s_toolTip?.SetToolTip(this, null);
                // Image is cleared before the owned bitmap is disposed, and only when that bitmap
                // exists.
                if (m_iconImage != null)
                    Image = null;
                m_iconImage?.Dispose();
                m_iconImage = null;
            }
            base.Dispose(disposing);
        }
    }
}
