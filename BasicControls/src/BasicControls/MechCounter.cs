/*
 * Draws a mechanical odometer: a gray panel with a label, a black box of white digit cells showing
 * the counter value, and a red marker once the value reaches the limit. OnPaint hands off to
 * DrawCounter. A new value from CounterValue or from the Preset dialog is clamped to CounterLimit
 * and then repaints through Invalidate. Resize keeps the control twice as wide as it is tall.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


namespace BasicControls
{
	/// <summary>
	/// Summary description for MechCounter.
	/// </summary>
	public partial class MechCounter : UserControl
	{
        /// <summary>
        /// Upper bound for the shown value. Larger values are clamped to it, and reaching it shows
        /// the red marker. Eight nines fill the default eight digits.
        /// </summary>
        private int COUNTER_LIMIT = 99999999;
        private int m_value = 0;
        private String m_label;
        private int m_numberofdigits = 8;
        private CheckBox reset=new CheckBox();

        public int CounterValue
        {
            get
            {
                return m_value;
            }
            set
            {
                // Only a changed value repaints. The clamp is one-sided, so a negative value is
                // kept and every digit then draws as x.
                if (value != m_value)
                {
                    m_value = value;

                    if (m_value > COUNTER_LIMIT)
                        m_value = COUNTER_LIMIT;

                    this.Invalidate();
                }
            }
        }
        public int NumberofDigits
        {
            get
            {
                return m_numberofdigits;
            }
            set
            {
                m_numberofdigits = value;
            }
        }
        public int CounterLimit
        {
            get
            {
                return COUNTER_LIMIT;
            }
            set
            {
                COUNTER_LIMIT = value;
            }
        }
        public bool ResetCheck
        {
            get
            {
                return checkBoxReset.Checked;
            }
            set
            {
                checkBoxReset.Checked = value;
            }
        }
        public string SetLabel
        {
            get
            {
                return m_label;
            }
            set
            {
                m_label = value;
            }
        }
        /// <summary>
        /// The getter reports only the Preset button, while the setter enables or disables both the
        /// button and the reset check box.
        /// </summary>
        public bool EnableWrite
        {
            get
            {
                return buttonPreset.Enabled;
            }
            set
            {
                checkBoxReset.Enabled = value;
                buttonPreset.Enabled = value;
            }
        }

		public MechCounter()
		{
            InitializeComponent();
		}

        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawCounter(pe.Graphics);
        }

        public void DrawCounter(Graphics graphix)
        {

            // All of these are freed in the finally block. blackbrush fills white, for the digit
            // cells. whitebrush fills black, for the label text, the display box and the digit
            // text.
            Pen whitePen = new Pen(Color.White, 1.5f);
            Pen lightGrayPen = new Pen(Color.LightGray);
            Pen blackPen = new Pen(Color.Black);
            Brush blackbrush = new SolidBrush(Color.White);
            Brush whitebrush = new SolidBrush(Color.Black);
            Brush graybrush = new SolidBrush(Color.DarkGray);
            Brush lightgraybrush = new SolidBrush(Color.LightGray);
            Brush redBrush = new SolidBrush(Color.Red);

            // The display box is inset 8 pixels from each edge, with its left edge moved in by
            // half of Width % 8. Example: Width 160 and Height 80 give leftover 0 and a box at (8,
            // 26.7) that is 144 by 26.7.
            int leftoverPixels = this.Width % 8;

            try
            { 

            RectangleF rect = new RectangleF(0, 0, this.Width, this.Height);

            float width = this.Width;
            float height = this.Height;

            RectangleF displayRect = new RectangleF(8 + leftoverPixels / 2, height / 3, width - 16 - leftoverPixels / 2, height / 3);

            PointF pointF = new PointF(2, 6);
            Font font = new Font("Arial", height / 8, FontStyle.Bold);

            // Everything is drawn into a bitmap the size of the client area, then copied to the
            // screen in a single DrawImage call.
            using (Bitmap img = new Bitmap(this.ClientSize.Width, this.ClientSize.Height))
                using (Graphics imgGraphics = Graphics.FromImage(img))
                {
                    imgGraphics.FillRectangle(graybrush, this.ClientRectangle);

                    //The border

                    imgGraphics.DrawLine(blackPen, 0, 0, this.Width, 0);
                    imgGraphics.DrawLine(blackPen, 0, 0, 0, this.Height);
                    imgGraphics.DrawLine(blackPen, this.Width - 1, 0, this.Width - 1, this.Height - 1);
                    imgGraphics.DrawLine(blackPen, 0, this.Height - 1, this.Width - 1, this.Height - 1);

                    imgGraphics.DrawLine(lightGrayPen, 1, 1, this.Width - 2, 1);
                    imgGraphics.DrawLine(lightGrayPen, this.Width - 2, 2, this.Width - 2, this.Height - 2);
                    //The counter label and display box
                    imgGraphics.DrawString(m_label, font, whitebrush, pointF);
                    imgGraphics.FillRectangle(whitebrush, displayRect);

                    // Fits to get all the digits in

                    font = new Font("Arial", height / 6, FontStyle.Bold);

                    // The digit font above was sized from the full control height, because height
                    // switches to the box height only here. At Height 80 that gives a digit font
                    // of 13.3 against 10 for the label.
                    width = displayRect.Width;
                    height = displayRect.Height;

                    // Each cell takes an equal slice of the box, 4 pixels narrower and 2 pixels
                    // shorter than its slice. In the example, 144 / 8 = 18 per slice, so cells are
                    // 14 by 24.7 at x = 10, 28, 46 and so on.
                    RectangleF digitRect = new RectangleF(0, 0, width / NumberofDigits - 4, height - 2);
                    width /= NumberofDigits;

                    int i;
                    // Write each digit in turn

                    for (i = 0; i < NumberofDigits; i++)
                    {
                        digitRect.Location = new PointF(width * i + displayRect.Location.X + 2, displayRect.Location.Y + 1);

                        imgGraphics.FillRectangle(blackbrush, digitRect);

                        // With more than five digits, the text starts one pixel left of the cell;
                        // otherwise it starts one pixel right of it.
                        if (NumberofDigits > 5)
                            pointF = new PointF(digitRect.Location.X - 1, displayRect.Location.Y + 3);
                        else
                            pointF = new PointF(digitRect.Location.X + 1, displayRect.Location.Y + 3);

                        // Cell 0 is leftmost and holds the most significant digit, so with 8
                        // digits cell i shows digit 7 - i.
                        imgGraphics.DrawString(GetDigit(m_value, NumberofDigits - 1 - i), font, whitebrush, pointF);


                    }

                    graphix.DrawImage(img, 0, 0);

                    // The marker, a red circle with a white plus, is drawn straight onto the
                    // screen graphics after the bitmap, 19 pixels in from the right edge.
                    if (m_value >= COUNTER_LIMIT)
                    {
                        Bitmap roffil = new Bitmap(16, 16);

                        using (Graphics roffilGraphics = Graphics.FromImage(roffil))
                        {
                            roffilGraphics.FillEllipse(redBrush, 1, 1, 14, 14);
                            roffilGraphics.DrawEllipse(blackPen, 1, 1, 14, 14);
                            roffilGraphics.FillRectangle(blackbrush, 8, 4, 3, 3);

                            roffilGraphics.DrawLine(whitePen, 9, 3, 9, 7);
                            roffilGraphics.DrawLine(whitePen, 7, 5, 11, 5);
                            graphix.DrawImage(roffil, new Point((ClientSize.Width - 19), 2));
                        }
                    }
                    return;
                }
            }
            finally
            {
                whitePen.Dispose();
                lightGrayPen.Dispose();
                blackPen.Dispose();
                blackbrush.Dispose();
                whitebrush.Dispose();
                graybrush.Dispose();
                lightgraybrush.Dispose();
                redBrush.Dispose();
            }

        }
        /// <summary>
        /// Divides by 10 raised to the digit position, counting from 0 at the ones place, and keeps
        /// the remainder. Example: value 12345 and digit 2 give 12345 / 100 = 123, and 123 % 10 =
        /// 3. Positions past the number's length give 0, so small values show leading zeros. Any
        /// negative value gives x.
        /// </summary>
        public string GetDigit(int value, int digit)
        {
            int divisor = 10;

            if (value < 0)
                return "x";

            divisor = (int)Math.Pow(10, digit);

            value /= divisor;

            return ((int)(value % 10)).ToString();
        }

        private void MechCounter_Resize(object sender, EventArgs e)
        {
            Size s = this.Size;
            // Width is forced to twice the height, so a size of 200 by 80 becomes 160 by 80.
            s.Width = s.Height * 2;
            this.Size = s;

        }

        private void MechCounter_Load(object sender, EventArgs e)
        {
            CheckBox reset = new CheckBox();
            reset.Size = new System.Drawing.Size(50, 14);
            reset.TabIndex = 1;
            reset.Text = "Reset";
            reset.UseVisualStyleBackColor = false;
            reset.Location = new Point(5, this.Size.Height - 10);
            reset.Text = "dfgdfgsdfgsdfg";
        }

        private void buttonPreset_Click(object sender, System.EventArgs e)
        {
            // Opens the preset dialog seeded with the current value. On OK the entered value is
            // clamped to CounterLimit and written to m_value directly, bypassing CounterValue, so
            // Invalidate is called here to repaint.
            Utility.FormPresetEntry presetmstter = new Utility.FormPresetEntry();
            presetmstter.PresetValue = this.m_value;
            if (presetmstter.ShowDialog() == DialogResult.OK)
            {
                if (presetmstter.PresetValue > CounterLimit)
                    m_value = CounterLimit;
                else
                    m_value = presetmstter.PresetValue;
                presetmstter.DialogResult = DialogResult.OK;
                this.Invalidate();
            }
        }
        
    }
}
