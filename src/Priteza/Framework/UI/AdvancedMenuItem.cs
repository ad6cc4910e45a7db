/*
 * Classic menu item that can show an icon. Setting Icon switches the item to owner drawing; from
 * then on OnMeasureItem sizes the item, and OnDrawItem paints its background, icon, text and any
 * shortcut text. Separators, whose text is "-", stay system-drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Priteza.Framework.UI
{
    public class AdvancedMenuItem : MenuItem
    {
        private const int IconSize = 16;
        private const int Gap = 4;

        private Icon m_icon;

        public AdvancedMenuItem()
        {
        }

        public AdvancedMenuItem(string text)
            : base(text)
        {
        }

        public AdvancedMenuItem(string text, EventHandler onClick)
            : base(text, onClick)
        {
        }

        public string AccessibleDescription { get; set; }

        public Icon Icon
        {
            get { return m_icon; }
            set
            {
                m_icon = value;
                // Owner drawing is on only for a non-null icon on a non-separator; clearing the
                // icon returns the item to system drawing.
                OwnerDraw = value != null && Text != "-";
            }
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            Size textSize = TextRenderer.MeasureText(e.Graphics, Text + ShortcutText, SystemInformation.MenuFont);
            // Width is the icon plus three gaps plus the text, and four more gaps when a shortcut
            // shows; e.g. an 80 px text with no shortcut gives 16 + 12 + 80 = 108.
            e.ItemWidth = IconSize + 3 * Gap + textSize.Width + (ShortcutText.Length > 0 ? 4 * Gap : 0);
            // Height is the taller of the icon and the text, plus one gap; e.g. a 13 px text gives
            // 16 + 4 = 20.
            e.ItemHeight = Math.Max(IconSize, textSize.Height) + Gap;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            bool selected = (e.State & DrawItemState.Selected) != 0;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, e.Bounds);
            // The icon sits one gap from the left edge and is centred vertically.
            Rectangle iconBounds = new Rectangle(e.Bounds.X + Gap, e.Bounds.Y + (e.Bounds.Height - IconSize) / 2, IconSize, IconSize);
            if (m_icon != null)
                e.Graphics.DrawIcon(m_icon, iconBounds);

            // A disabled item takes the gray text colour even when it is selected.
            Color textColor = !Enabled ? SystemColors.GrayText : selected ? SystemColors.HighlightText : SystemColors.MenuText;
            Rectangle textBounds = Rectangle.FromLTRB(iconBounds.Right + 2 * Gap, e.Bounds.Top, e.Bounds.Right - Gap, e.Bounds.Bottom);
            TextRenderer.DrawText(e.Graphics, Text, SystemInformation.MenuFont, textBounds, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            // The shortcut shares the text rectangle but is right-aligned, so it sits at the far
            // edge.
            if (ShortcutText.Length > 0)
                TextRenderer.DrawText(e.Graphics, ShortcutText, SystemInformation.MenuFont, textBounds, textColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }

        private string ShortcutText
        {
            // Converts the Shortcut through the Keys converter, e.g. CtrlS becomes "Ctrl+S"; the
            // text is empty when ShowShortcut is off or there is no shortcut.
            get { return ShowShortcut && Shortcut != Shortcut.None ? TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)Shortcut) : string.Empty; }
        }
    }
}
