/*
 * Label that turns raw integer or floating readings into display text. Integer overloads first
 * divide by ValueScale. ShowPrimary also multiplies by RatioForPrimary and chooses a G, M or K
 * suffix by magnitude, while smaller values and the float overloads go through FormatString.
 * Complex readings print as a real part followed by a signed j part. The background is a filled
 * interior framed by a 3D border, and changing the border style triggers a repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BasicControls
{
    /// <summary>
    /// Label to display scaled values.
    /// </summary>
    public class MeteringBox : Label
    {
        float m_RatioForPrimary;
        int m_Scale;
        MeteringBox m_Next;

        public MeteringBox()
        {
            m_Next = null;
            m_Scale = 1000;
            m_RatioForPrimary = 1.0f;
        }

        #region Public properties

        [System.ComponentModel.DefaultValue(1.0f)]
        public float RatioForPrimary
        {
            get { return m_RatioForPrimary; }
            set { m_RatioForPrimary = value; }
        }

        public int ValueScale
        {
            get { return m_Scale; }
            set { m_Scale = value; }
        }

        Border3DStyle m_Border3DStyle = Border3DStyle.Sunken;

        [System.ComponentModel.DefaultValue(Border3DStyle.Sunken)]
        public Border3DStyle Border3DStyle
        {
            get { return m_Border3DStyle; } set { m_Border3DStyle = value; Invalidate(); }
        }

        string m_FormatString = "F3";

        /// <summary>
        /// Null or "d" switches to whole-number output and forces ValueScale to 1, so the integer
        /// ShowValue overloads then print raw values. Any other string is kept as a numeric format.
        /// </summary>
        [System.ComponentModel.DefaultValue("F3")]
        public string FormatString { get { return m_FormatString; } set { if (value == null || value == "d") { m_Scale = 1; m_FormatString = "d"; } else { m_FormatString = value; } } }

        #endregion

        #region Show Methods

        public void ShowPrimary(int value)
        {
            ShowPrimary((double)value / m_Scale);
        }

        /// <summary>
        /// The suffix is chosen from the absolute value, so negatives get the same suffix as
        /// positives. Thresholds are checked from largest down, and two decimals replace three once
        /// the mantissa reaches 10. For example, ShowPrimary(2500000) with scale 1000 and ratio 1
        /// becomes 2500.0 and shows "2.500 K", while 25000.0 shows "25.00 K".
        /// </summary>
        public void ShowPrimary(double value)
        {
            value *= m_RatioForPrimary;
            double absValue = Math.Abs(value);
            if (absValue >= 1e9)
            {
                Text = (value / 1e9).ToString("F3") + " G";
            }
            else if (absValue >= 10e6)
            {
                Text = (value / 1e6).ToString("F2") + " M";
            }
            else if (absValue >= 1e6)
            {
                Text = (value / 1e6).ToString("F3") + " M";
            }
            else if (absValue >= 10e3)
            {
                Text = (value / 1e3).ToString("F2") + " K";
            }
            else if (absValue >= 1e3)
            {
                Text = (value / 1e3).ToString("F3") + " K";
            }
            else
            {
                Text = Format(value);
            }
        }

        /// <summary>"d" is an integer format, so a fractional value is rounded to a whole number for it.</summary>
        private string Format(IFormattable value)
        {
            // Math.Round uses round-half-to-even here, so 2.5 shows as 2 and 3.5 shows as 4.
            return m_FormatString == "d" ? ((long)Math.Round(Convert.ToDouble(value))).ToString() : value.ToString(m_FormatString, null);
        }

        public void ShowValue(int value)
        {
            if (m_Scale == 1)
            {
                Text = value.ToString();
            }
            else
            {
                // For example, 1234 with ValueScale 1000 and "F3" gives "1.234".
                Text = ((float)value / m_Scale).ToString(m_FormatString);
            }
        }

        public void ShowValue(int real, int image)
        {
            if (m_Scale == 1)
            {
                Text = real.ToString() + (image > 0 ? " + j" : " - j") + Math.Abs(image).ToString();
            }
            else
            {
                // The sign goes into the separator and only the magnitude is formatted. For
                // example, (1500, -250) with ValueScale 1000 gives "1.500 - j0.250".
                Text = ((float)real / m_Scale).ToString(m_FormatString) + (image > 0 ? " + j" : " - j") + ((float)Math.Abs(image) / m_Scale).ToString(m_FormatString);
            }
        }

        public void ShowValue(float real, float image)
        {
            // A zero imaginary part counts as positive here, so (1.5, 0) with "F3" gives "1.500 +
            // j0.000".
            Text = Format(real) + (image >= 0 ? " + j" : " - j") + Format(Math.Abs(image));
        }

        public void ShowText(String text)
        {
            Text = text;
        }

        public void ShowValue(UInt64 value)
        {
            if (m_Scale == 1)
            {
                Text = value.ToString();
            }
            else
            {
                Text = ((float)value / m_Scale).ToString(m_FormatString);
            }
        }

        public void ShowValue(float value)
        {
            Text = Format(value);
        }
        #endregion

        [System.ComponentModel.DefaultValue(null)]
        public MeteringBox Next
        {
            get { return m_Next; }
            set { m_Next = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            SolidBrush brush = new SolidBrush(BackColor);

            // The interior is inset by one pixel on each side, and the 3D border is then drawn
            // over the full bounds.
            g.FillRectangle(brush, 1, 1, Width - 2, Height - 2);
            ControlPaint.DrawBorder3D(g, 0, 0, Width, Height, m_Border3DStyle);

            brush.Dispose();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ForeColor = SystemColors.ControlText;
            ResumeLayout(false);
        }
    }
}
