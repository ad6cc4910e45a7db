/*
 * Numeric up-down that can show a blank text box while keeping its Value, and can ignore the mouse
 * wheel. Setting Empty or ValueHidden redraws the text through UpdateEditText, which blanks it
 * while either flag is set. The unit and increment properties are plain auto-properties.
 */
using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Unit;

namespace Priteza.Framework.Skin.Controls
{
    public class NumericUpDownEx : NumericUpDown
    {
        private bool m_empty;
        private bool m_valueHidden;

        public NumericUpDownEx()
        {
            // Mouse-wheel stepping stays on unless it is turned off.
            IsIncrementOnMouseWheel = true;
        }

        public bool Empty
        {
            get { return m_empty; }
            set
            {
                m_empty = value;
                UpdateEditText();
            }
        }

        public bool ValueHidden
        {
            get { return m_valueHidden; }
            set
            {
                m_valueHidden = value;
                UpdateEditText();
            }
        }

        public bool IsIncrementOnMouseWheel { get; set; }

        public decimal IncrementImperial { get; set; }
        public decimal[] ListIncrement { get; set; }
        public string[] ListIncrementForImperialSystem { get; set; }
        public MeasurementSystem MeasurementSystem { get; set; }
        public UnitID UnitID { get; set; }
        public bool UseUnitsFromSettings { get; set; }
        public bool QuickMode { get; set; }
        public bool VisibleButtons { get; set; }
        public bool VisibleIncrementButton { get; set; }
        public bool VisibleUnit { get; set; }
        public Size SizeButtons { get; set; }

        protected override void UpdateEditText()
        {
            // Only the displayed text is cleared; Value keeps its number, and clearing both flags
            // lets base UpdateEditText show it again.
            if (m_empty || m_valueHidden)
                Text = string.Empty;
            else
                base.UpdateEditText();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // When the flag is off the wheel event is swallowed entirely, so the value doesn't
            // step and MouseWheel handlers are not raised either.
            if (IsIncrementOnMouseWheel)
                base.OnMouseWheel(e);
        }
    }
}
