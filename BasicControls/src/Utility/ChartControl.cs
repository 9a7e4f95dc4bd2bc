using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Utility
{
    /// <summary>
    /// Holds the buffer, both axes, the logical ranges and the pan limits that the paint,
    /// drawing-helper and mouse methods all read and update.
    /// </summary>
    public class ChartControl : UserControl
    {
        /// <summary>
        /// Set by Refresh, and so by resizing, and cleared at the end of a rebuild in OnPaint;
        /// while it is false, OnPaint only copies the existing buffer to the screen.
        /// </summary>
        protected bool m_bNeedRebuild;
        /// <summary>
        /// Starts true so the first rebuild computes m_PlotRectangle and allocates the buffer;
        /// OnResize sets it again so the buffer matches the new ClientSize.
        /// </summary>
        protected bool m_bSizeChanged = true;
        protected CMemoryGraph m_Graph;
        protected CMemoryGraph m_ChartGraph;
        public bool m_showaxislabel = true;

        /// <summary>
        /// Pixel position where the next DrawLineTo segment starts; SetLogicStartPoint sets it and
        /// each segment moves it to its own end. The buffer overloads and the Graphics overloads
        /// share it.
        /// </summary>
        protected System.Drawing.Point m_StartPoint;
        /// <summary>
        /// Grid pen for both axes; it is dashed white by default and is changed through
        /// AxisPenColor and AxisDashStyle.
        /// </summary>
        protected System.Drawing.Pen m_AxisPen;

        /// <summary>
        /// Mouse-down position in client pixels; it is compared with the mouse-up position to work
        /// out the drag distance.
        /// </summary>
        protected System.Drawing.Point m_DragPoint;
        /// <summary>
        /// True only between a left mouse-down inside the plot rectangle and the next mouse-up.
        /// </summary>
        protected bool m_bBeginDrag = false;

        /// <summary>
        /// Fills the plot rectangle during a rebuild when its colour differs from BackColor, and on
        /// every UpdateChart call.
        /// </summary>
        protected SolidBrush m_PlotBackgroundBrush;

        /// <summary>
        /// Raised during a rebuild, and in UpdateChart, after the buffer's clip is set to the plot
        /// rectangle and its origin is moved to the plot's top-left.
        /// </summary>
        public PaintEventHandler OnDrawChart;
        /// <summary>
        /// Raised before that clip and translation, so handlers that draw on the buffer work in
        /// whole-control coordinates.
        /// </summary>
        public PaintEventHandler OnBeforeDrawChart;
        /// <summary>
        /// Raised on every paint, rebuilt or not, with the screen Graphics clipped to the plot
        /// rectangle and translated to its top-left; what it draws is not kept in the buffer.
        /// </summary>
        public PaintEventHandler OnPlot;

        protected CAxis m_XAxis;
        protected CAxis m_YAxis;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Passed only to the Y axis grid drawing; it is set through the write-only PhasesYAxis.
        /// </summary>
        protected string[] m_enabledPhases;
        /// <summary>
        /// When true, each rebuild recomputes YLogicMax from the X range so that both axes show the
        /// same logical units per pixel.
        /// </summary>
        protected bool m_bYAxisFollowXAxis = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool YAxisFollowXAxis
        {
            get { return m_bYAxisFollowXAxis; }
            set { m_bYAxisFollowXAxis = value; }
        }
        public string[] PhasesYAxis
        {
            set { m_enabledPhases = value; }
        }

        /// <summary>
        /// Creates the buffer and the axes before any rebuild can use them; the margins set here
        /// decide the plot rectangle computed on the next rebuild.
        /// </summary>
        public ChartControl()
            : base()
        {
            InitializeComponent();

            m_Graph = new CMemoryGraph();
            m_XAxis = new CAxis();
            m_YAxis = new CAxis();
            m_PlotRectangle = new System.Drawing.Rectangle();
            m_StartPoint = new System.Drawing.Point();

            m_XAxis.Vertical = false;
            m_YAxis.Vertical = true;

            // With the 399x257 size set in InitializeComponent, these margins give a plot
            // rectangle of 283x207 pixels at (100,10).
            m_LeftTopMargin = new System.Drawing.Point(100, 10);
            m_RightBottomMargin = new System.Drawing.Point(16, 40);

            m_Graph.Location = new System.Drawing.Point(0, 0);

            m_AxisPen = new System.Drawing.Pen(System.Drawing.Color.White);
            m_AxisPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash; //设置轴线样式为虚线

            m_PlotBackgroundBrush = new SolidBrush(System.Drawing.Color.White);
        }

        public CMemoryGraph MemoryGraph
        {
            get { return m_Graph; }
        }

        /// <summary>
        /// Point size of the Arial font used for both axis titles.
        /// </summary>
        protected int m_TitleFontSize = 16;
        /// <summary>
        /// Distance in pixels from the left edge to the origin of the rotated Y title.
        /// </summary>
        protected int m_YTitleLeftMargin = 8;
        /// <summary>
        /// Pixels kept between the X title and the bottom edge, on top of a fixed 4.
        /// </summary>
        protected int m_XTitleBottomMargin = 6;
        public CAxis XAxis
        {
            get { return m_XAxis; }
            set { m_XAxis = value; }
        }

        public CAxis YAxis
        {
            get { return m_YAxis; }
            set { m_YAxis = value; }
        }

        public int TitleFontSize
        {
            get { return m_TitleFontSize; }
            set { m_TitleFontSize = value; }
        }




        /// <summary>
        /// Top-left corner of the plot rectangle in client pixels; it is also the translation
        /// applied before plot drawing.
        /// </summary>
        protected System.Drawing.Point m_LeftTopMargin;
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Point), "56,10")]
        public System.Drawing.Point LeftTopMargin
        {
            get { return m_LeftTopMargin; }
            set { m_LeftTopMargin = value; }
        }

        /// <summary>
        /// Right and bottom gaps in pixels between the plot rectangle and the control edges; Y is
        /// also the distance from the bottom edge to the shared origin of both axes.
        /// </summary>
        protected System.Drawing.Point m_RightBottomMargin;
        [System.ComponentModel.DefaultValue(typeof(System.Drawing.Point), "16,40")]
        public System.Drawing.Point RightBottomMargin
        {
            get { return m_RightBottomMargin; }
            set { m_RightBottomMargin = value; }
        }

        /// <summary>
        /// Logical X range now shown; each rebuild hands it, together with XLogicMin, to the X
        /// axis, and panning and zooming shift it.
        /// </summary>
        protected float m_XLogicMax;
        public float XLogicMax
        {
            get { return m_XLogicMax; }
            set { m_XLogicMax = value; }
        }

        protected float m_XLogicMin;
        [System.ComponentModel.DefaultValue((float)0)]
        public float XLogicMin
        {
            get { return m_XLogicMin; }
            set { m_XLogicMin = value; }
        }

        /// <summary>
        /// Logical Y range; each rebuild overwrites it while YAxisFollowXAxis is set.
        /// </summary>
        protected float m_YLogicMax;
        public float YLogicMax
        {
            get { return m_YLogicMax; }
            set { m_YLogicMax = value; }
        }

        protected float m_YLogicMin;
        [System.ComponentModel.DefaultValue((float)0)]
        public float YLogicMin
        {
            get { return m_YLogicMin; }
            set { m_YLogicMin = value; }
        }

        protected string m_YTitle;
        [System.ComponentModel.DefaultValue(null)]
        public string YTitle
        {
            get { return m_YTitle; }
            set { m_YTitle = value; }
        }

        protected string m_XTitle;
        [System.ComponentModel.DefaultValue(null)]
        public string XTitle
        {
            get { return m_XTitle; }
            set { m_XTitle = value; }
        }


        [System.ComponentModel.DefaultValue(8)]
        public int YTitleLeftMargin
        {
            get { return m_YTitleLeftMargin; }
            set { m_YTitleLeftMargin = value; }
        }

        [System.ComponentModel.DefaultValue(6)]
        public int XTitleBottomMargin
        {
            get { return m_XTitleBottomMargin; }
            set { m_XTitleBottomMargin = value; }
        }

        /// <summary>
        /// Points in logical units that PlotLines draws on each rebuild; null or empty draws
        /// nothing.
        /// </summary>
        protected System.Drawing.PointF[] m_PlotPoints = null;
        [System.ComponentModel.DefaultValue(null)]
        public System.Drawing.PointF[] PlotPoints
        {
            get { return m_PlotPoints; }
            set { m_PlotPoints = value; }
        }

        protected Color m_PlotColor = Color.Blue;
        [System.ComponentModel.DefaultValue(typeof(Color), "Blue")]
        public Color PlotColor
        {
            // The colour is read from and written to m_PlotPen itself, so it takes effect on the
            // next rebuild.
            get { return m_PlotPen.Color; }
            set
            {
                m_PlotPen.Color = value;

            }
        }

        [System.ComponentModel.DefaultValue(typeof(Color), "White")]
        public Color PlotBackgroundColor
        {
            get { return m_PlotBackgroundBrush.Color; }
            set { m_PlotBackgroundBrush.Color = value; }
        }
        /// <summary>
        /// Pen used by PlotLines; PlotPen exposes this same object, so callers can change it.
        /// </summary>
        protected Pen m_PlotPen = new Pen(Color.Blue, 1);
        [System.ComponentModel.DefaultValue(1)]
        public int PlotPenWidth
        {
            // The width is truncated to an int on read.
            get { return (int)m_PlotPen.Width; }
            set { m_PlotPen.Width = value; }
        }
        /// <summary>
        /// Makes PlotLines draw vertical bars from Y=0 to each point instead of one connected line.
        /// </summary>
        protected bool m_PlotTypeIsBar = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool PlotTypeIsBar
        {
            get { return m_PlotTypeIsBar; }
            set { m_PlotTypeIsBar = value; }
        }

        /// <summary>
        /// When true, OnPaint does not copy the buffer to the screen, leaving only what OnPlot
        /// draws on the screen Graphics.
        /// </summary>
        protected bool m_PaintBeforePlot = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool PaintBeforePlot
        {
            get { return m_PaintBeforePlot; }
            set { m_PaintBeforePlot = value; }
        }
        public Pen PlotPen
        {
            get
            {
                return m_PlotPen;
            }
        }
        protected SolidBrush m_TextBrush = new SolidBrush(Color.Yellow);
        public SolidBrush TextBrush
        {
            get
            {
                return m_TextBrush;
            }
        }

        /// <summary>
        /// Plot area in client pixels, recomputed only on the rebuild after a resize; it is used
        /// for clipping, the background fill and the drag hit test.
        /// </summary>
        protected System.Drawing.Rectangle m_PlotRectangle;
        public System.Drawing.Rectangle PlotRectangle
        {
            get { return m_PlotRectangle; }
        }

        /// <summary>
        /// The result is used as a coordinate relative to the plot rectangle's top-left, which is
        /// where the rebuild moves the origin before OnDrawChart.
        /// </summary>
        public int LogicToX(float x)
        {
            return m_XAxis.ToPhycical(x);
        }

        /// <summary>
        /// Upper pan limit for X and Y. Until it is set, both limits are (0,0), so a range that
        /// contains zero cannot move in either direction through MoveUpDown, MoveLeftRigh or
        /// dragging.
        /// </summary>
        protected System.Drawing.PointF m_MaxLogicLimit;
        public System.Drawing.PointF MaxLogicLimit
        {
            set { m_MaxLogicLimit = value; }
        }

        /// <summary>
        /// Lower pan limit: shifts never push a range minimum below it. ZoomOut compares the
        /// current width against MaxLogicLimit minus this value.
        /// </summary>
        protected System.Drawing.PointF m_MinLogicLimit;
        public System.Drawing.PointF MinLogicLimit
        {
            set { m_MinLogicLimit = value; }
        }

        /// <summary>
        /// Brush for both axis titles; OnLoad creates it from the ForeColor of that moment, and
        /// later ForeColor changes do not reach it.
        /// </summary>
        protected SolidBrush m_FontBrush;
        /// <summary>
        /// Font that measureText and DrawString use when no font is passed.
        /// </summary>
        private Font m_defaultFont = new Font("Arial", 10);

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_FontBrush = new SolidBrush(ForeColor);
        }
        public bool ShowAxisLabel
        {
            get { return m_showaxislabel; }
            set { m_showaxislabel = value; }
        }
        public Color AxisPenColor
        {
            get { return m_AxisPen.Color; }
            set { m_AxisPen.Color = value; }
        }
        public System.Drawing.Drawing2D.DashStyle AxisDashStyle
        {
            get { return m_AxisPen.DashStyle; }
            set { m_AxisPen.DashStyle = value; }
        }
        /// <summary>
        /// Rebuilds the buffer only when m_bNeedRebuild is set, then copies it to the screen unless
        /// PaintBeforePlot is set, and finally lets OnPlot draw directly on the screen. The rebuild
        /// order is: background, X grid, Y grid, titles, border, OnBeforeDrawChart, clip and
        /// translate, PlotLines, OnDrawChart.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_bNeedRebuild)
            {
                System.Drawing.Graphics g;
                // After a resize the plot rectangle is recomputed from Size and the buffer is
                // reallocated at ClientSize; for example, 399x257 with margins (100,10) and
                // (16,40) gives (100,10,283,207).
                if (m_bSizeChanged)
                {
                    m_PlotRectangle = new System.Drawing.Rectangle(m_LeftTopMargin.X, m_LeftTopMargin.Y, Size.Width - m_LeftTopMargin.X - m_RightBottomMargin.X, Size.Height - m_LeftTopMargin.Y - m_RightBottomMargin.Y);
                    g = m_Graph.CreateMemoryGraphics(ClientSize);
                    m_bSizeChanged = false;
                }
                else
                {
                    // The reused Graphics still carries the clip and translation from the previous
                    // rebuild, so both are cleared before the whole control is redrawn.
                    g = m_Graph.MemoryGraphics;
                    g.ResetClip();
                    g.ResetTransform();
                }
                m_Graph.EraseBackground(BackColor);
                // The plot background is filled only when it would differ from the control
                // background erased just above.
                if (m_PlotBackgroundBrush.Color != BackColor)
                {
                    g.FillRectangle(m_PlotBackgroundBrush, m_PlotRectangle);
                }

                // Both axes share an origin at the plot rectangle's bottom-left: x is the left
                // margin and y is the height minus the bottom margin (257 - 40 = 217 at the
                // default size, which equals 10 + 207).
                m_XAxis.Location = new System.Drawing.Point(m_LeftTopMargin.X, Size.Height - m_RightBottomMargin.Y);
                m_XAxis.Length = m_PlotRectangle.Size.Width;
                m_XAxis.LogicMax = m_XLogicMax;
                m_XAxis.LogicMin = m_XLogicMin;
                // The X grid receives the plot height and the Y grid below receives the plot
                // width, that is, the plot size across each axis.
                m_XAxis.DrawGrid(g, m_AxisPen, Font, m_PlotRectangle.Size.Height, ShowAxisLabel, null);

                m_YAxis.Location = new System.Drawing.Point(m_LeftTopMargin.X, Size.Height - m_RightBottomMargin.Y);
                m_YAxis.Length = m_PlotRectangle.Size.Height;
                // Example: X 0..100 over 283 px with a 207 px Y axis gives YLogicMax = YLogicMin +
                // 100 * 207 / 283, about YLogicMin + 73.1, so both axes show about 0.353 units per
                // pixel.
                if (m_bYAxisFollowXAxis)
                    m_YLogicMax = m_YLogicMin + ((m_XLogicMax - m_XLogicMin) * m_YAxis.Length / m_XAxis.Length);
                m_YAxis.LogicMin = m_YLogicMin;
                m_YAxis.LogicMax = m_YLogicMax;
                m_YAxis.DrawGrid(g, m_AxisPen, Font, m_PlotRectangle.Size.Width, ShowAxisLabel, m_enabledPhases);

                // The title is centred horizontally using the size measured with the system
                // default font, although it is drawn in Arial at TitleFontSize.
                if (m_XTitle != null && m_XTitle.Length > 0)
                {
                    SizeF sz = g.MeasureString(m_XTitle, SystemFonts.DefaultFont);
                    Font font = new Font("Arial", m_TitleFontSize);
                    g.DrawString(m_XTitle, font, m_FontBrush, (Size.Width - sz.Width) / 2, Size.Height - sz.Height - m_XTitleBottomMargin - 4);
                }
                if (m_YTitle != null && m_YTitle.Length > 0)
                {
                    SizeF sz = g.MeasureString(m_YTitle, SystemFonts.DefaultFont);
                    // Moves the origin to the left margin and to a height that centres the
                    // measured title along the Y axis, then rotates by 270 degrees so the text
                    // runs from bottom to top.
                    g.TranslateTransform(m_YTitleLeftMargin, m_YAxis.Location.Y - (m_YAxis.Length - sz.Width) / 2);
                    g.RotateTransform(270);
                    Font font = new Font("Arial", m_TitleFontSize);
                    g.DrawString(m_YTitle, font, m_FontBrush, 0, 15);
                    // Reset so that the border and OnBeforeDrawChart see untransformed
                    // coordinates.
                    g.ResetTransform();
                }

                // 绘制边框矩阵
                g.DrawRectangle(Pens.Black, m_LeftTopMargin.X - 1, m_LeftTopMargin.Y - 1, m_XAxis.Length + 2, m_YAxis.Length + 2);

                // The border above lies one pixel outside the plot rectangle, so it is drawn
                // before the clip below is set.
                if (OnBeforeDrawChart != null)
                    OnBeforeDrawChart(this, e);
                // From here on, drawing on the buffer is clipped to the plot and placed relative
                // to its top-left, the frame in which LogicToX and LogicToY results are used.
                g.SetClip(m_PlotRectangle);
                g.TranslateTransform(m_LeftTopMargin.X, m_LeftTopMargin.Y);
                PlotLines(g);
                if (OnDrawChart != null)
                    OnDrawChart(this, e);
                m_bNeedRebuild = false;
            }
            if (!m_PaintBeforePlot)
                m_Graph.PaintToScreen(e.Graphics);
            // OnPlot runs on every paint, including paints that only copy the buffer; its clip and
            // transform are set on the screen Graphics, not on the buffer.
            if (OnPlot != null)
            {
                e.Graphics.SetClip(m_PlotRectangle);
                e.Graphics.TranslateTransform(m_LeftTopMargin.X, m_LeftTopMargin.Y);
                OnPlot(this, e);
            }
        }

        /// <summary>
        /// Redraws only the plot area of the buffer: it refills the plot background, draws the
        /// border again and runs OnBeforeDrawChart and OnDrawChart with null event args. It does
        /// not redraw the axes, titles or PlotPoints and leaves m_bNeedRebuild alone, so the paint
        /// queued by Invalidate just copies this buffer.
        /// </summary>
        public void UpdateChart()
        {
            System.Drawing.Graphics g;
            g = m_Graph.MemoryGraphics;
            g.ResetTransform();
            g.FillRectangle(m_PlotBackgroundBrush, m_PlotRectangle);

            // 绘制边框矩阵
            g.DrawRectangle(Pens.Black, m_LeftTopMargin.X - 1, m_LeftTopMargin.Y - 1, m_XAxis.Length + 2, m_YAxis.Length + 2);

            if (OnBeforeDrawChart != null)
                OnBeforeDrawChart(this, null);
            g.SetClip(m_PlotRectangle);
            g.TranslateTransform(m_LeftTopMargin.X, m_LeftTopMargin.Y);
            if (OnDrawChart != null)
                OnDrawChart(this, null);

            Invalidate();
        }

        /// <summary>
        /// Draws PlotPoints into the buffer through the helpers below, either as bars or as one
        /// connected line.
        /// </summary>
        public void PlotLines(Graphics g)
        {
            if ((m_PlotPoints == null) || (m_PlotPoints.Length == 0))
                return;
            if (m_PlotTypeIsBar)
            {
                for (int i = 0; i < m_PlotPoints.Length; i++)
                {
                    // Each bar runs from logical Y=0 to the point's Y at the point's X. This
                    // DrawLine overload puts an arrow end cap on m_PlotPen, and the cap stays on
                    // the pen afterwards.
                    DrawLine(m_PlotPen, m_PlotPoints[i].X, 0, m_PlotPoints[i].X, m_PlotPoints[i].Y);
                }
            }
            else
            {
                // The first point only sets the pen start and each later point adds one segment,
                // so n points make n-1 segments and a single point draws nothing.
                SetLogicStartPoint(m_PlotPoints[0]);
                for (int i = 1; i < m_PlotPoints.Length; i++)
                {
                    DrawLineTo(m_PlotPen, m_PlotPoints[i]);
                }
            }
        }

        /// <summary>
        /// Pixel rows grow downward, so the axis result is subtracted from the axis length: a value
        /// that maps to 0 on the Y axis lands on row Length, the plot's bottom edge once the origin
        /// is at the plot's top-left.
        /// </summary>
        public int LogicToY(float y)
        {
            return m_YAxis.Length - m_YAxis.ToPhycical(y);
        }

        /// <summary>
        /// Stores the pixel start for the next DrawLineTo, using the same Y flip as LogicToY.
        /// </summary>
        public void SetLogicStartPoint(float x, float y)
        {
            m_StartPoint.X = m_XAxis.ToPhycical(x);
            m_StartPoint.Y = m_YAxis.Length - m_YAxis.ToPhycical(y);
        }

        public void SetLogicStartPoint(System.Drawing.PointF point)
        {
            m_StartPoint.X = m_XAxis.ToPhycical(point.X);
            m_StartPoint.Y = m_YAxis.Length - m_YAxis.ToPhycical(point.Y);
        }

        /// <summary>
        /// Changes the passed pen itself: it sets a triangle end cap, then replaces it with a 5x5
        /// arrow cap that applies to every later line drawn with that pen.
        /// </summary>
        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
        {
            pen.SetLineCap(LineCap.Flat, LineCap.Triangle, DashCap.Flat);
            AdjustableArrowCap arrowCap = new AdjustableArrowCap(5f, 5f); //箭头
            pen.CustomEndCap = arrowCap;

            m_Graph.MemoryGraphics.DrawLine(pen, LogicToX(x1), LogicToY(y1), LogicToX(x2), LogicToY(y2));
        }

        /// <summary>
        /// Draws without touching the pen's caps, unlike the float overload above.
        /// </summary>
        public void DrawLine(Pen pen, PointF point1, PointF point2)
        {
            m_Graph.MemoryGraphics.DrawLine(pen, LogicToX(point1.X), LogicToY(point1.Y), LogicToX(point2.X), LogicToY(point2.Y));
        }

        /// <summary>
        /// Creates a new 2-pixel pen on each call, with a dash pattern of one unit on and one off
        /// (GDI+ scales these units by the pen width), and optionally the same arrow end cap.
        /// </summary>
        public void DrawDottedLine(float x1, float y1, float x2, float y2, Color color, bool arrow = false)
        {
            float[] dashValues = { 1F, 1F, 1F, 1F };
            Pen pen = new Pen(color, 2);//虚线
            pen.DashPattern = dashValues;
            if (arrow)
            {
                pen.SetLineCap(LineCap.Flat, LineCap.Triangle, DashCap.Flat);
                AdjustableArrowCap arrowCap = new AdjustableArrowCap(5f, 5f); //箭头
                pen.CustomEndCap = arrowCap;
            }
            m_Graph.MemoryGraphics.DrawLine(pen, LogicToX(x1), LogicToY(y1), LogicToX(x2), LogicToY(y2));


        }

        /// <summary>
        /// Connects m_StartPoint to the new point and makes the new point the start of the next
        /// segment; call SetLogicStartPoint first to begin a separate line.
        /// </summary>
        public void DrawLineTo(Pen pen, float x, float y)
        {
            int nX = LogicToX(x);
            int nY = LogicToY(y);

            m_Graph.MemoryGraphics.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, nX, nY);
            m_StartPoint.X = nX;
            m_StartPoint.Y = nY;
        }

        public void DrawLineTo(Pen pen, PointF point)
        {
            int nX = LogicToX(point.X);
            int nY = LogicToY(point.Y);
            m_Graph.MemoryGraphics.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, nX, nY);
            m_StartPoint.X = nX;
            m_StartPoint.Y = nY;
        }

        /// <summary>
        /// Measures with the buffer's Graphics, so the buffer must already exist; it falls back to
        /// Arial 10.
        /// </summary>
        public SizeF measureText(String text, Font customFont = null)
        {
            Font font = (customFont == null) ? m_defaultFont : customFont;
            return m_Graph.MemoryGraphics.MeasureString(text, font);
        }
        /// <summary>
        /// The logical point becomes the pixel position of the text's top-left corner.
        /// </summary>
        public void DrawString(Brush brush, PointF point,
                        String text, Font customFont = null)
        {
            int nX = LogicToX(point.X);
            int nY = LogicToY(point.Y);
            Font font = (customFont == null) ? m_defaultFont : customFont;
            m_Graph.MemoryGraphics.DrawString(text, font, brush, nX, nY);
        }

        /// <summary>
        /// Rotates the text about its own top-left, then moves it to the point's pixel position, on
        /// top of any translation already active. yShift moves it against the rotated Y direction,
        /// and a new Arial 8 font is created when none is passed. Save and Restore bring back the
        /// earlier transform and clip.
        /// </summary>
        public void DrawRotateString(Brush brush, PointF point,
                        String text, Font customFont = null, float angle = 0, float yShift = 0)
        {
            int nX = LogicToX(point.X);
            int nY = LogicToY(point.Y);
            Font font = (customFont == null) ? new System.Drawing.Font("Arial", 8) : customFont;

            GraphicsState gs = m_Graph.MemoryGraphics.Save();
            m_Graph.MemoryGraphics.RotateTransform(angle);
            m_Graph.MemoryGraphics.TranslateTransform(nX, nY, MatrixOrder.Append);
            m_Graph.MemoryGraphics.DrawString(text, font, brush, 0, -yShift);
            m_Graph.MemoryGraphics.Restore(gs);
        }

        /// <summary>
        /// Builds the pixel bounding box from the logical corners at X minus and plus the radius
        /// and Y plus and minus the radius.
        /// </summary>
        public void DrawCircle(Pen pen, float originX, float originY, float radius)
        {
            int lUpX = LogicToX(originX - radius);
            int lUpY = LogicToY(originY + radius);
            int rDownX = LogicToX(originX + radius);
            int rDownY = LogicToY(originY - radius);
            m_Graph.MemoryGraphics.DrawEllipse(pen, lUpX, rDownY, rDownX - lUpX, lUpY - rDownY);
        }

        /// <summary>
        /// Uses the same logical bounding box as DrawCircle; GDI+ takes the angles in degrees,
        /// clockwise from the positive pixel X axis.
        /// </summary>
        public void DrawArc(Pen pen, float startAngle, float sweepAngle,
            float originX, float originY, float radius)
        {
            int lUpX = LogicToX(originX - radius);
            float lUpY = LogicToY(originY + radius);
            float rDownX = LogicToX(originX + radius);
            float rDownY = LogicToY(originY - radius);
            m_Graph.MemoryGraphics.DrawArc(pen, lUpX, lUpY, rDownX - lUpX, rDownY - lUpY, startAngle, sweepAngle);
        }

        /// <summary>
        /// Fills a ring sector around the logical origin, between radius endLine and a fixed outer
        /// radius of 300 logical units, in one-degree steps from startAngle. FREACH steps the angle
        /// up and RREACH steps it down; any other reachType leaves the arrays at zero, so every
        /// vertex maps to logical (0,0).
        /// </summary>
        public void DrawLELPolygon(SolidBrush brush, PointF[] points, float startAngle, float max, float endLine, string reachType)
        {
            // max is truncated to a whole number of one-degree steps; for example, 3.7 gives 3
            // points on each arc.
            Int32 rLineLength = (Int32)max;
            float rLineLength2 = endLine;
            float[] rUpperX, rUpperY, rInnerX, rInnerY;
            rUpperX = new float[rLineLength];
            rUpperY = new float[rLineLength];
            rInnerX = new float[rLineLength];
            rInnerY = new float[rLineLength];
            for (int i = 0; i < rLineLength; i++)
            {
                if (reachType == "FREACH")
                {
                    rUpperX[i] = (float)(300 * Math.Cos((startAngle + i) * Math.PI / 180));
                    rUpperY[i] = (float)(300 * Math.Sin((startAngle + i) * Math.PI / 180));
                }
                else if (reachType == "RREACH")
                {
                    rUpperX[i] = (float)(300 * Math.Cos((startAngle - i) * Math.PI / 180));
                    rUpperY[i] = (float)(300 * Math.Sin((startAngle - i) * Math.PI / 180));
                }
            }
            for (int i = 0; i < rLineLength; i++)
            {
                if (reachType == "FREACH")
                {
                    rInnerX[i] = (float)(rLineLength2 * Math.Cos((startAngle + i) * Math.PI / 180));
                    rInnerY[i] = (float)(rLineLength2 * Math.Sin((startAngle + i) * Math.PI / 180));
                }
                else if (reachType == "RREACH")
                {
                    rInnerX[i] = (float)(rLineLength2 * Math.Cos((startAngle - i) * Math.PI / 180));
                    rInnerY[i] = (float)(rLineLength2 * Math.Sin((startAngle - i) * Math.PI / 180));
                }
            }

            // The polygon takes the inner arc in angle order, then the outer arc reversed, so the
            // outline goes out along one edge and back along the other. Example: startAngle 10,
            // max 3 and FREACH give inner 10, 11, 12 and then outer 12, 11, 10 degrees.
            PointF[] rPoints = new PointF[rLineLength * 2];
            for (int i = 0; i < rLineLength; i++)
            {
                rPoints[i] = new PointF(LogicToX(rInnerX[i])
                   , LogicToY(rInnerY[i]));
            }
            for (int i = 0; i < rLineLength; i++)
            {
                rPoints[i + rLineLength] = new PointF(LogicToX(rUpperX[rLineLength - i - 1])
                   , LogicToY(rUpperY[rLineLength - i - 1]));
            }
            FillMode fillMode = FillMode.Alternate;
            m_Graph.MemoryGraphics.FillPolygon(brush, rPoints, fillMode);
        }

        /// <summary>
        /// Overwrites the caller's array with pixel coordinates, so passing the same array again
        /// converts values that are already pixels.
        /// </summary>
        public void DrawPolygon(Pen pen, PointF[] points)
        {
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF(LogicToX(points[i].X), LogicToY(points[i].Y));
            m_Graph.MemoryGraphics.DrawPolygon(pen, points);
        }

        /// <summary>
        /// Converts the caller's array in place, just as DrawPolygon does.
        /// </summary>
        public void FillPolygon(HatchBrush brush, PointF[] points, FillMode fillMode)
        {
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF(LogicToX(points[i].X), LogicToY(points[i].Y));
            m_Graph.MemoryGraphics.FillPolygon(brush, points, fillMode);
        }

        public void FillPolygon(SolidBrush brush, PointF[] points, FillMode fillMode)
        {
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF(LogicToX(points[i].X), LogicToY(points[i].Y));
            m_Graph.MemoryGraphics.FillPolygon(brush, points, fillMode);
        }

        /// <summary>
        /// Calls MakeTransparent on the passed bitmap itself, then draws it with its top-left at
        /// the point's pixel position.
        /// </summary>
        public void DrawPicture(Bitmap picture, PointF point)
        {
            picture.MakeTransparent();
            m_Graph.MemoryGraphics.DrawImage(picture, LogicToX(point.X), LogicToY(point.Y));
        }

        /// <summary>
        /// These overloads use the same coordinate mapping but draw on the given surface, such as
        /// the translated screen Graphics passed to OnPlot, and they leave the pen's caps
        /// unchanged.
        /// </summary>
        public void DrawLine(Graphics g, Pen pen, float x1, float y1, float x2, float y2)
        {
            g.DrawLine(pen, LogicToX(x1), LogicToY(y1), LogicToX(x2), LogicToY(y2));
        }

        public void DrawLine(Graphics g, Pen pen, PointF point1, PointF point2)
        {
            g.DrawLine(pen, LogicToX(point1.X), LogicToY(point1.Y), LogicToX(point2.X), LogicToY(point2.Y));

        }

        /// <summary>
        /// Shares m_StartPoint with the buffer overloads, so mixing the two continues the same
        /// line.
        /// </summary>
        public void DrawLineTo(Graphics g, Pen pen, float x, float y)
        {
            int nX = LogicToX(x);
            int nY = LogicToY(y);

            g.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, nX, nY);
            m_StartPoint.X = nX;
            m_StartPoint.Y = nY;
        }

        public void DrawLineTo(Graphics g, Pen pen, PointF point)
        {
            int nX = LogicToX(point.X);
            int nY = LogicToY(point.Y);
            g.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, nX, nY);
            m_StartPoint.X = nX;
            m_StartPoint.Y = nY;

        }

        public void DrawCircle(Graphics g, Pen pen, float originX, float originY, float radius)
        {
            int lUpX = LogicToX(originX - radius);
            int lUpY = LogicToY(originY + radius);
            int rDownX = LogicToX(originX + radius);
            int rDownY = LogicToY(originY - radius);

            g.DrawEllipse(pen, lUpX, rDownY, rDownX - lUpX, lUpY - rDownY);
        }

        /// <summary>
        /// The size flag is set before Refresh so the rebuild it triggers recomputes the plot
        /// rectangle and the buffer.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            m_bSizeChanged = true;
            base.OnResize(e);
            Refresh();
        }

        /// <summary>
        /// Forces a full rebuild on the next paint; Invalidate alone, as in UpdateChart, only
        /// copies the buffer again.
        /// </summary>
        public override void Refresh()
        {
            m_bNeedRebuild = true;
            base.Refresh();
        }

        /// <summary>
        /// Left empty so the control is not erased before the buffer is copied; EraseBackground on
        /// the buffer paints the background instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        //*************向上拖动
        public void MoveUpDown(float ratio)
        {

            // Shifts the X range by ratio times its width, keeping the width and clamping at
            // MaxLogicLimit.X or MinLogicLimit.X. Example: X 0..100, ratio 0.1 and MaxLogicLimit.X
            // 105 give a delta of 10, cut to 5, for a range of 5..105; a further positive call
            // does nothing because XLogicMax is no longer below the limit.
            float deltaX = (XLogicMax - XLogicMin) * ratio;

            if (deltaX > 0)
            {
                if (m_XLogicMax < m_MaxLogicLimit.X)
                {
                    if (m_XLogicMax + deltaX > m_MaxLogicLimit.X)
                    {
                        deltaX = m_MaxLogicLimit.X - m_XLogicMax;
                    }
                    m_XLogicMax = m_XLogicMax + deltaX;
                    m_XLogicMin = m_XLogicMin + deltaX;
                    Refresh();
                }
            }
            else if (deltaX < 0)
            {
                if (m_XLogicMin > m_MinLogicLimit.X)
                {
                    if (m_XLogicMin + deltaX < m_MinLogicLimit.X)
                    {
                        deltaX = m_MinLogicLimit.X - m_XLogicMin;

                    }
                    m_XLogicMax = m_XLogicMax + deltaX;
                    m_XLogicMin = m_XLogicMin + deltaX;
                    Refresh();
                }
            }
        }

        //*************向左拖动
        public void MoveLeftRigh(float ratio)
        {

            // Applies the same clamped shift as MoveUpDown to the Y range, using the Y limits.
            float deltaY = (YLogicMax - YLogicMin) * ratio;


            if ((deltaY) > 0)
            {
                if (m_YLogicMax < m_MaxLogicLimit.Y)
                {
                    if (m_YLogicMax + deltaY > m_MaxLogicLimit.Y)
                    {
                        deltaY = m_MaxLogicLimit.Y - m_YLogicMax;

                    }
                    m_YLogicMax = m_YLogicMax + deltaY;
                    m_YLogicMin = m_YLogicMin + deltaY;
                    Refresh();
                }
            }
            else if (deltaY < 0)
            {
                if (m_YLogicMin > m_MinLogicLimit.Y)
                {
                    if (m_YLogicMin + deltaY < m_MinLogicLimit.Y)
                    {
                        deltaY = m_MinLogicLimit.Y - m_YLogicMin;
                    }
                    m_YLogicMax = m_YLogicMax + deltaY;
                    m_YLogicMin = m_YLogicMin + deltaY;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Moves both ends of each range inward by ratio times its width, so each width shrinks by
        /// 2*ratio; it acts only while both widths exceed limitX and limitY. Example: X 0..100 with
        /// ratio 0.1 becomes 10..90. The check uses the width before the zoom, so one step can end
        /// below the limit.
        /// </summary>
        public void ZoomIn(float ratio, float limitX, float limitY)
        {
            float logicRangeX = (XLogicMax - XLogicMin);
            float logicRangeY = (YLogicMax - YLogicMin);
            float deltaX = logicRangeX * ratio;
            float deltaY = logicRangeY * ratio;
            if (logicRangeX > limitX && logicRangeY > limitY)
            {
                m_XLogicMax = m_XLogicMax - deltaX;
                m_XLogicMin = m_XLogicMin + deltaX;
                m_YLogicMax = m_YLogicMax - deltaY;
                m_YLogicMin = m_YLogicMin + deltaY;
                Refresh();
            }
        }

        /// <summary>
        /// Moves both ends outward by ratio times the width; for example, X 0..100 with ratio 0.1
        /// becomes -10..110. It acts when either current width is below the span between the pan
        /// limits, and it does not clamp the new ends to those limits.
        /// </summary>
        public void ZoomOut(float ratio)
        {
            float logicRangeX = (XLogicMax - XLogicMin);
            float logicRangeY = (YLogicMax - YLogicMin);
            float deltaX = logicRangeX * ratio;
            float deltaY = logicRangeY * ratio;
            float rXLogicMax = m_XLogicMax + deltaX;
            float rXLogicMin = m_XLogicMin - deltaX;
            float rYLogicMax = m_YLogicMax + deltaY;
            float rYLogicMin = m_YLogicMin - deltaY;
            if ((logicRangeX < m_MaxLogicLimit.X - m_MinLogicLimit.X)
                || logicRangeY < m_MaxLogicLimit.Y - m_MinLogicLimit.Y)
            {
                m_XLogicMax = rXLogicMax;
                m_XLogicMin = rXLogicMin;
                m_YLogicMax = rYLogicMax;
                m_YLogicMin = rYLogicMin;
                Refresh();
            }
        }

        /// <summary>
        /// AllowDrop switches drag panning on; without it, the mouse press goes straight to the
        /// base handler. A drag starts only for a left press inside the plot rectangle.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!this.AllowDrop)
            {
                base.OnMouseDown(e);
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                m_DragPoint = new System.Drawing.Point(e.X, e.Y);
                if (m_PlotRectangle.Contains(m_DragPoint))
                {
                    m_bBeginDrag = true;
                    Cursor = Cursors.Hand;
                }
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!this.AllowDrop)
            {
                base.OnMouseUp(e);
                return;
            }
            // The pan is applied only if the release is also inside the plot rectangle; otherwise
            // the drag is dropped.
            if ((e.Button == MouseButtons.Left) && m_bBeginDrag && m_PlotRectangle.Contains(e.X, e.Y))
            {
                // X is negated so that dragging right lowers the X range and the content follows
                // the mouse; Y is not negated because pixel rows grow downward, so dragging down
                // raises the Y range. Each pixel distance is divided by its axis's LogicScale.
                int deltaX = -(e.X - m_DragPoint.X);
                int deltaY = e.Y - m_DragPoint.Y;
                float logicX = deltaX / m_XAxis.LogicScale;
                float logicY = deltaY / m_YAxis.LogicScale;

                //拖动X轴交换逻辑数值
                if (logicX > 0)
                {
                    // Clamps the same way as MoveUpDown, but sets m_bNeedRebuild directly instead
                    // of calling Refresh.
                    if (m_XLogicMax < m_MaxLogicLimit.X)
                    {
                        if (m_XLogicMax + logicX > m_MaxLogicLimit.X)
                        {
                            logicX = m_MaxLogicLimit.X - m_XLogicMax;
                        }
                        m_XLogicMax = m_XLogicMax + logicX;
                        m_XLogicMin = m_XLogicMin + logicX;
                        m_bNeedRebuild = true;
                    }
                }
                else if (logicX < 0)
                {
                    if (m_XLogicMin > m_MinLogicLimit.X)
                    {
                        if (m_XLogicMin + logicX < m_MinLogicLimit.X)
                        {
                            logicX = m_MinLogicLimit.X - m_XLogicMin;

                        }
                        m_XLogicMax = m_XLogicMax + logicX;
                        m_XLogicMin = m_XLogicMin + logicX;
                        m_bNeedRebuild = true;
                    }
                }

                //拖动Y轴交换逻辑数值
                if (logicY > 0)
                {
                    // Clamps the same way as MoveLeftRigh, for the Y range.
                    if (m_YLogicMax < m_MaxLogicLimit.Y)
                    {
                        if (m_YLogicMax + logicY > m_MaxLogicLimit.Y)
                        {
                            logicY = m_MaxLogicLimit.Y - m_YLogicMax;

                        }
                        m_YLogicMax = m_YLogicMax + logicY;
                        m_YLogicMin = m_YLogicMin + logicY;
                        m_bNeedRebuild = true;

                    }
                }
                else if (logicY < 0)
                {
                    if (m_YLogicMin > m_MinLogicLimit.Y)
                    {
                        if (m_YLogicMin + logicY < m_MinLogicLimit.Y)
                        {
                            logicY = m_MinLogicLimit.Y - m_YLogicMin;
                        }
                        m_YLogicMax = m_YLogicMax + logicY;
                        m_YLogicMin = m_YLogicMin + logicY;
                        m_bNeedRebuild = true;

                    }
                }

                Cursor = Cursors.Default;
                base.OnMouseUp(e);
                // Calls the base Refresh directly: the buffer is rebuilt only if a shift above set
                // m_bNeedRebuild, and otherwise it is only copied again.
                base.Refresh();
            }
            else
                base.OnMouseUp(e);
            m_bBeginDrag = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets DPI-based scaling and the default 399x257 size.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ChartControl";
            this.Size = new System.Drawing.Size(399, 257);
            this.ResumeLayout(false);
        }
    }
}
