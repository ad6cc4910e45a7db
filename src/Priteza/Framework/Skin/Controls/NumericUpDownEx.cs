using System.Drawing;
using System.Windows.Forms;
using Priteza.Framework.Unit;

namespace Priteza.Framework.Skin.Controls
{
    /// <summary>
    /// A numeric up-down box of the skin: Value, Minimum, Maximum, Increment, DecimalPlaces and ValueChanged are the
    /// NumericUpDown's own. It can show no text (Empty, ValueHidden) and ignore the mouse wheel.
    /// </summary>
    public class NumericUpDownEx : NumericUpDown
    {
        private bool m_empty;
        private bool m_valueHidden;

        public NumericUpDownEx()
        {
            IsIncrementOnMouseWheel = true;
        }

        /// <summary>Shows no value in the box (the Value itself is kept).</summary>
        public bool Empty
        {
            get { return m_empty; }
            set
            {
                m_empty = value;
                UpdateEditText();
            }
        }

        /// <summary>Hides the value in the box (the Value itself is kept).</summary>
        public bool ValueHidden
        {
            get { return m_valueHidden; }
            set
            {
                m_valueHidden = value;
                UpdateEditText();
            }
        }

        /// <summary>The mouse wheel changes the value by the increment.</summary>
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
            if (m_empty || m_valueHidden)
                Text = string.Empty;
            else
                base.UpdateEditText();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (IsIncrementOnMouseWheel)
                base.OnMouseWheel(e);
        }
    }
}
