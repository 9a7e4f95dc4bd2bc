/*
 * Maps a numeric range onto a pixel length and draws an axis's grid lines, labels and unit text
 * with GDI+. GetLogicStep is the centre of it: it recomputes the scale and offset that ToPhycical,
 * LogicScale and DrawGrid read, and picks a rounded grid spacing near Step pixels. After changing
 * LogicMin, LogicMax or Length, call GetLogicStep or DrawGrid before using ToPhycical or
 * LogicScale.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Common
{
    public class CAxis
    {
        /// <summary>
        /// Pixels per logic unit and the pixel offset that puts LogicMin at 0 and LogicMax at
        /// Length; both are written only by GetLogicStep.
        /// </summary>
        protected float m_Scale;
        protected float m_Offset;

        protected float m_LogicMax;
        protected string m_AxisUnit = null;

        protected float m_LogicMin;
        protected bool m_Vertical;

        protected Point m_Location;
        protected int m_Length;
        protected bool m_ShowLabel = true;
        protected string m_FormatString = "F0";

        /// <summary>
        /// Target spacing between grid lines in pixels, which GetLogicStep turns into a rounded
        /// logic step.
        /// </summary>
        protected int m_Step = 30;
        /// <summary>
        /// Floor for the step GetLogicStep returns; at its default of 0 it has no effect.
        /// </summary>
        protected float m_MinimumLogicStep;

        protected Pen m_ZeroAxisPen = Pens.Silver;

        public CAxis()
        {
            m_ShowLabel = true;
        }

        public float LogicMax
        {
            get { return m_LogicMax; }
            set { m_LogicMax = value; }
        }

        [DefaultValue(true)]
        public bool ShowLabel
        {
            get { return m_ShowLabel; }
            set { m_ShowLabel = value; }
        }

        [DefaultValue(null)]
        public string AxisUnit
        {
            get { return m_AxisUnit; }
            set { m_AxisUnit = value; }
        }

        [DefaultValue("F0")]
        public string FormatString
        {
            get { return m_FormatString; }
            set { m_FormatString = value; }
        }

        public float LogicMin
        {
            get { return m_LogicMin; }
            set { m_LogicMin = value; }
        }

        public bool Vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public Point Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public int Length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }

        [DefaultValue(30)]
        public int Step
        {
            get { return m_Step; }
            set { m_Step = value; }
        }

        public float MinimumLogicStep
        {
            get { return m_MinimumLogicStep; }
            set { m_MinimumLogicStep = value; }
        }

        public Pen ZeroAxisPen
        {
            get { return m_ZeroAxisPen; }
            set { m_ZeroAxisPen = value; }
        }

        /// <summary>
        /// Reflects the scale from the most recent GetLogicStep call, not the current property
        /// values.
        /// </summary>
        public float LogicScale
        {
            get { return m_Scale; }
        }

        /// <summary>
        /// Returns the pixel distance from the axis origin, truncated toward zero. With LogicMin 0,
        /// LogicMax 100 and Length 300, the value 50 gives 150. The caller adds Location and flips
        /// the direction for a vertical axis, as DrawGrid does.
        /// </summary>
        public int ToPhycical(float size)
        {
            return (int)(m_Scale * size + m_Offset);
        }

        public float GetLogicStep()
        {
            float logicLength = m_LogicMax - m_LogicMin;

            // Needs LogicMax greater than LogicMin and Length above zero for a finite, positive
            // scale. With range 0..100 over 300 pixels, scale is 3 and offset is 0; with range
            // -50..50 it is 3 and 150.
            m_Scale = (float)m_Length / logicLength;
            m_Offset = -m_Length * m_LogicMin / logicLength;

            // The raw step is the number of logic units that Step pixels cover. It is split into a
            // power of ten and a mantissa from 1 to 10.
            double steplog = Math.Log10(logicLength * m_Step / m_Length);
            // The 0.1 margin keeps a log that lands just under a whole number, such as 0.99999 for
            // 10, from dropping a power. Negative logs get an extra -1, so the mantissa stays at 1
            // or above.
            int power = steplog >= 0 ? (int)(steplog + 0.1F) : (int)(steplog - 0.1F) - 1;
            double subNumber = Math.Pow(10, steplog - power);
            double subunit = Math.Pow(10, power);
            int num = (int)(subNumber + 0.1F);

            // Rounds the leading digit up to the next round value: 1 becomes 2, 2 to 4 become 5, 5
            // to 9 become 10, and 10 or more becomes 20.
            int mult = 20;
            if (num < 10) mult = 10;
            if (num < 5) mult = 5;
            if (num < 2) mult = 2;
            if (num < 1) mult = 1;

            // With range 250 over 300 pixels and Step 30, the raw step is 25, so the power is 1
            // and the mantissa is about 2.5. num is 2, which gives mult 5 and a step of 50. A raw
            // step of exactly 10 gives num 1 and a step of 20.
            float ret = (float)(mult * subunit);
            if (ret < m_MinimumLogicStep) ret = m_MinimumLogicStep;

            return ret;
        }

        /// <summary>
        /// The length argument sets how far each grid line runs across the plot, while m_Length is
        /// the axis's own extent. Grid lines and labels are placed at multiples of the logic step.
        /// </summary>
        public void DrawGrid(Graphics g, Pen pen, Font font, int length, bool showLabel)
        {
            int position;
            string textNumber;
            // This call also refreshes m_Scale and m_Offset, which the positions below depend on.
            float step = GetLogicStep();

            if (m_Vertical)
            {
                for (double posLogic = m_LogicMin; posLogic <= m_LogicMax; )
                {
                    // Snaps the value to a multiple of step, truncating toward zero. The ±0.01
                    // nudge absorbs float error just below a multiple. For LogicMin -25 and step
                    // 20, this gives -20. For LogicMin 5, it gives 0.
                    posLogic = ((int)(posLogic / step + (posLogic >= 0 ? 0.01F : -0.01F))) * step;
                    // Skips a value that snapping pulled below the range, such as 0 for LogicMin
                    // 5. The next pass then lands on 20.
                    if (posLogic >= m_LogicMin)
                    {
                        // Location is the bottom end of a vertical axis, so values grow upward by
                        // subtracting from Y.
                        position = m_Location.Y - (int)(m_Scale * posLogic + m_Offset);

                        // The zero line is hit exactly, because snapping multiplies an integer 0
                        // by step. Its label is "0" whatever FormatString is.
                        if (posLogic == 0)
                        {
                            g.DrawLine(m_ZeroAxisPen, m_Location.X, position, m_Location.X + length, position);
                            textNumber = "0";
                        }
                        else
                        {
                            g.DrawLine(pen, m_Location.X, position, m_Location.X + length, position);
                            textNumber = posLogic.ToString(m_FormatString);
                        }

                        // A label is drawn only when both the ShowLabel property and the showLabel
                        // argument are true.
                        if (m_ShowLabel && showLabel)
                        {
                            SizeF textRect = g.MeasureString(textNumber, font);
                            // Right-aligns the label 4 pixels left of the axis and centres it
                            // vertically on its line.
                            g.DrawString(textNumber, font, Brushes.Black, m_Location.X - textRect.Width - 4, position - textRect.Height / 2);
                        }
                    }

                    posLogic += step;
                }
                // The unit text goes at the top end of the vertical axis.
                if (m_AxisUnit != null && m_AxisUnit.Length > 0)
                    g.DrawString(m_AxisUnit, font, Brushes.Black, m_Location.X + 1, m_Location.Y - m_Length + 1);
            }
            else
            {
                // Same snapping and range check as the vertical branch, using float instead of
                // double.
                for (float posLogic = m_LogicMin; posLogic <= m_LogicMax; )
                {
                    posLogic = ((int)(posLogic / step + (posLogic >= 0 ? 0.01F : -0.01F))) * step;
                    if (posLogic >= m_LogicMin)
                    {
                        position = m_Location.X + (int)(m_Scale * posLogic + m_Offset);
                        if (posLogic == 0)
                        {
                            g.DrawLine(m_ZeroAxisPen, position, m_Location.Y, position, m_Location.Y - length);
                            textNumber = "0";
                        }
                        else
                        {
                            g.DrawLine(pen, position, m_Location.Y, position, m_Location.Y - length);
                            textNumber = posLogic.ToString(m_FormatString);
                        }

                        if (m_ShowLabel && showLabel)
                        {
                            SizeF textRect = g.MeasureString(textNumber, font);
                            // Centres the label horizontally under its line, below the axis.
                            g.DrawString(textNumber, font, Brushes.Black, position - textRect.Width / 2, m_Location.Y + textRect.Height / 2 - 2);
                        }
                    }

                    posLogic += step;
                }
                if (m_AxisUnit != null && m_AxisUnit.Length > 0)
                {
                    SizeF textRect = g.MeasureString(m_AxisUnit, font);
                    // The unit text goes at the right end of the horizontal axis, just above it.
                    g.DrawString(m_AxisUnit, font, Brushes.Black, m_Location.X + m_Length - textRect.Width - 1, m_Location.Y - textRect.Height - 1);
                }
            }
        }
    }
}
