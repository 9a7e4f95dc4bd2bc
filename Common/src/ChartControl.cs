/*
 * Windows Forms control that draws a chart into an offscreen CMemoryGraph and copies it to the
 * screen. Refresh marks the buffer for a rebuild. The next OnPaint then recomputes the plot
 * rectangle if the size changed, places both CAxis objects at its bottom-left corner, draws grid,
 * titles and frame, plots PlotPoints as a polyline or bars, and raises the drawing hooks. The
 * Logic* and *ToLogic methods convert between chart values and pixels through the axes, and the
 * Draw* helpers use them with a shared pen position. Panning, zooming and mouse dragging change
 * the logic ranges within MinLogicLimit and MaxLogicLimit and then redraw.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Common;
	
namespace Common
{
	public class ChartControl : System.Windows.Forms.Control
	{
		

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Set by Refresh and by the drag handler; OnPaint redraws the buffer only while this is
		/// true and otherwise just copies the existing image.
		/// </summary>
		protected     bool                        m_bNeedRebuild;
		/// <summary>
		/// Starts true so the first rebuild creates the buffer and the plot rectangle.
		/// </summary>
		protected     bool                        m_bSizeChanged = true;
		protected     Cursor                      m_GraspHandCursor;
		protected     Cursor                      m_DragHandCursor;
		protected     CMemoryGraph                m_Graph;
		protected     CMemoryGraph                m_ChartGraph;
		/// <summary>
		/// Current pen position in pixels relative to the plot's top-left corner, shared by every
		/// DrawLineTo overload and by SetLogicStartPoint.
		/// </summary>
		protected     Point                       m_StartPoint;
		protected     Pen                         m_AxisPen;
		/// <summary>
		/// Pointer position, in control pixels, where the left button went down inside the plot.
		/// </summary>
		protected     Point                       m_DragPoint;
		protected     bool                        m_bBeginDrag;
		protected     SolidBrush                  m_PlotBackgroundBrush;
		protected     Pen                         m_FramePen;
		/// <summary>
		/// Public delegate fields, not events; OnBeforeDrawChart and OnDrawChart run while the
		/// buffer is drawn by a rebuild or by UpdateChart, and OnPlot runs on every paint.
		/// </summary>
		public        PaintEventHandler           OnDrawChart;
		public        PaintEventHandler           OnBeforeDrawChart;
		public        PaintEventHandler           OnPlot;
		public        bool                        ZoomKeepLeftBottomAxis;

		protected     bool                        m_bYAxisFollowXAxis;
		protected     CAxis						  m_XAxis;
		protected     CAxis						  m_YAxis;
		protected     Point						  m_LeftTopMargin;
		protected     Point						  m_RightBottomMargin;
		protected     float						  m_XLogicMax;
		protected     float						  m_XLogicMin;
		protected     float						  m_YLogicMax;
		protected     float						  m_YLogicMin;
		protected     string					  m_YTitle;
		protected     string					  m_XTitle;
		protected     int						  m_YTitleLeftMargin=8;
		protected     int						  m_XTitleBottomMargin=6;
		protected     PointF[]					  m_PlotPoints;

		protected     bool                        m_PlotTypeIsBar;
		protected     bool						  m_PaintBeforePlot;
		/// <summary>
		/// Area inside the margins; it is recomputed only during a rebuild that follows a size
		/// change.
		/// </summary>
		protected     Rectangle					  m_PlotRectangle; 
		/// <summary>
		/// Bounds for panning and for ZoomOut; both stay at (0,0) until set, so moving forward
		/// needs a MaxLogicLimit above the current maximum.
		/// </summary>
		protected     PointF					  m_MaxLogicLimit;
		protected     PointF					  m_MinLogicLimit;
		protected     SolidBrush                  m_FontBrush;
		protected     Color                       m_PlotColor                 = Color.Blue;
		protected     Pen                         m_PlotPen                   = new Pen(Color.Blue, 1);

		public ChartControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_Graph = new CMemoryGraph();
			m_XAxis = new CAxis();
			m_YAxis = new CAxis();
			m_PlotRectangle = new Rectangle();
			m_StartPoint = new Point();

			
			m_XAxis.Vertical = false;
			m_YAxis.Vertical = true;
			// Same defaults as the DefaultValue attributes on LeftTopMargin and RightBottomMargin.
			m_LeftTopMargin = new Point(56, 10);
			m_RightBottomMargin = new Point(16,40);
			m_Graph.Location = new Point(0,0);
			m_AxisPen = new Pen(Color.LightGray);
			m_AxisPen.DashStyle = DashStyle.Dash;
			m_PlotBackgroundBrush = new SolidBrush(Color.White);
			// Captures ForeColor at this point, so the title color does not follow later ForeColor
			// changes.
			m_FontBrush = new SolidBrush(ForeColor);
			m_FramePen = new Pen(Color.Black);
			m_FramePen.Width = 2.0f;
			m_DragPoint = new Point();
			m_GraspHandCursor = new Cursor(Resources.GraspHand.Handle);
			m_DragHandCursor = new Cursor(Resources.DragHand.Handle);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		[DefaultValue(false)]
		public bool YAxisFollowXAxis
		{
			get { return m_bYAxisFollowXAxis; }
			set { m_bYAxisFollowXAxis = value; }
		}

		public CMemoryGraph MemoryGraph
		{
			get { return m_Graph; }
		}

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
			
		[DefaultValue(typeof(Point), "56,10")]
		public Point LeftTopMargin
		{
			get { return m_LeftTopMargin; }
			set { m_LeftTopMargin = value; }
		}

		[DefaultValue(typeof(Point), "16,40")]
		public Point RightBottomMargin
		{
			get { return m_RightBottomMargin; }
			set { m_RightBottomMargin = value; }
		}

		public float XLogicMax
		{
			get { return m_XLogicMax; }
			set { m_XLogicMax = value; }
		}

		[DefaultValue(0f)]
		public float XLogicMin
		{
			get { return m_XLogicMin; }
			set { m_XLogicMin = value; }
		}

		public float YLogicMax
		{
			get { return m_YLogicMax; }
			set { m_YLogicMax = value; }
		}

		[DefaultValue(0f)]
		public float YLogicMin
		{
			get { return m_YLogicMin; }
			set { m_YLogicMin = value; }
		}

		[DefaultValue(null)]
		public string YTitle
		{
			get { return m_YTitle; }
			set { m_YTitle = value; }
		}

		[DefaultValue(null)]
		public string XTitle
		{
			get { return m_XTitle; }
			set { m_XTitle = value; }
		}


		[DefaultValue(8)]
		public int YTitleLeftMargin
		{
			get { return m_YTitleLeftMargin; }
			set { m_YTitleLeftMargin = value; }
		}

		[DefaultValue(6)]
		public int XTitleBottomMargin
		{
			get { return m_XTitleBottomMargin; }
			set { m_XTitleBottomMargin = value; }
		}

		[DefaultValue(null)]
		public PointF[] PlotPoints
		{
			get { return m_PlotPoints; }
			set { m_PlotPoints = value; }
		}

		[DefaultValue(typeof(Color), "Blue")]
		public Color PlotColor
		{
			get { return m_PlotPen.Color; }
			set { m_PlotPen.Color = value; }
		}

		[DefaultValue(typeof(Color), "White")]
		public Color PlotBackgroundColor
		{
			get { return m_PlotBackgroundBrush.Color; }
			set { m_PlotBackgroundBrush.Color = value; }
		}


		[DefaultValue(1)]
		public int PlotPenWidth
		{
			// Reading truncates a fractional pen width to an integer.
			get { return (int)m_PlotPen.Width; }
			set { m_PlotPen.Width = value; }
		}

		[DefaultValue(false)]
		public bool PlotTypeIsBar
		{
			get { return m_PlotTypeIsBar; }
			set { m_PlotTypeIsBar = value; }
		}

		[DefaultValue(false)]
		public bool PaintBeforePlot
		{
			get { return m_PaintBeforePlot; }
			set { m_PaintBeforePlot = value; }
		}

		public Pen PlotPen
		{
			get { return m_PlotPen; }
		}

		public Rectangle PlotRectangle
		{
			get { return m_PlotRectangle; }
		}


		public PointF MaxLogicLimit
		{
			set { m_MaxLogicLimit = value; }
		}


		public PointF MinLogicLimit
		{
			set { m_MinLogicLimit = value; }
		}


		/// <summary>
		/// The result is in the plot-relative coordinates that the translation to LeftTopMargin
		/// sets up, not in control coordinates.
		/// </summary>
		public int LogicToX(float x)
		{
			return m_XAxis.ToPhycical(x);
		}
		
		/// <summary>
		/// Subtracting from the axis length flips the direction, since screen Y grows downward
		/// while chart values grow upward.
		/// </summary>
		public int LogicToY(float y)
		{
			return m_YAxis.Length  - m_YAxis.ToPhycical(y);
		}

		/// <summary>
		/// Converts a size, not a position: there is no origin and no flip, only logic units times
		/// pixels per unit.
		/// </summary>
		public int LogicToWidth(float width)
		{
			return (int)(m_XAxis.LogicScale * width);
		}

		public int LogicToHeight(float height)
		{
			return (int)(m_YAxis.LogicScale * height);
		}

		/// <summary>
		/// Takes a control pixel, unlike LogicToY. The axis origin sits at the plot's bottom edge,
		/// so the pixels above it divided by the scale, plus YLogicMin, give the value; origin 217,
		/// y 117 and scale 2 give YLogicMin + 50.
		/// </summary>
		public float YToLogic(int y)
		{
			return (m_YAxis.Location.Y-y)/m_YAxis.LogicScale + m_YLogicMin;
		}

		/// <summary>
		/// Same for X, measured in control pixels from the plot's left edge.
		/// </summary>
		public float XToLogic(int x)
		{
			return (x-m_XAxis.Location.X)/m_XAxis.LogicScale + m_XLogicMin;
		}
		
        
		/// <summary>
		/// The full drawing happens only while m_bNeedRebuild is set; later paints reuse the
		/// buffer.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if(m_bNeedRebuild)
			{	
				Graphics g;

				// At 399 by 257 with margins (56,10) and (16,40), the plot rectangle is 327 by 207
				// at (56,10).
				if(m_bSizeChanged)
				{
					m_PlotRectangle = new Rectangle(m_LeftTopMargin.X, m_LeftTopMargin.Y,
						Size.Width-m_LeftTopMargin.X-m_RightBottomMargin.X, 
						Size.Height-m_LeftTopMargin.Y-m_RightBottomMargin.Y); 
					g = m_Graph.CreateMemoryGraphics(ClientSize);
					m_bSizeChanged = false;
				}
				else
				{
					// Clears the clip and offset left by the last rebuild, which would otherwise
					// shift and clip the grid and titles.
					g = m_Graph.MemoryGraphics;
					g.ResetClip();
					g.ResetTransform();
				}

				m_Graph.EraseBackground(BackColor);

                // draw only when background color not the same as plot back ground
				if ( m_PlotBackgroundBrush.Color != BackColor )
				{
					g.FillRectangle(m_PlotBackgroundBrush, m_PlotRectangle);
				}

				// Both axes use the plot's bottom-left corner as their origin.
				m_XAxis.Location = new Point(m_LeftTopMargin.X, Size.Height-m_RightBottomMargin.Y);
				m_XAxis.Length = m_PlotRectangle.Size.Width;
				m_XAxis.LogicMax = m_XLogicMax;
				m_XAxis.LogicMin = m_XLogicMin;
				m_XAxis.DrawGrid(g, m_AxisPen, Font, m_PlotRectangle.Size.Height, true);

				m_YAxis.Location = new Point(m_LeftTopMargin.X, Size.Height-m_RightBottomMargin.Y);
				m_YAxis.Length = m_PlotRectangle.Size.Height;
				// Sets the Y range so that one logic unit spans the same pixels on both axes: X
				// 0..10 over 327 px with a 207 px Y axis gives YLogicMax = YLogicMin + 6.33.
				if(m_bYAxisFollowXAxis)
				{
					m_YLogicMax = m_YLogicMin + (m_XLogicMax - m_XLogicMin) * m_YAxis.Length/m_XAxis.Length;
				}
				m_YAxis.LogicMin = m_YLogicMin;
				m_YAxis.LogicMax = m_YLogicMax;
				m_YAxis.DrawGrid(g, m_AxisPen, Font, m_PlotRectangle.Size.Width, true);

				if(m_XTitle!=null && m_XTitle.Length>0)
				{
					SizeF sf = g.MeasureString(m_XTitle, SystemFonts.DefaultFont);
					g.DrawString(m_XTitle, SystemFonts.DefaultFont, m_FontBrush, (Size.Width-sf.Width)/2, Size.Height-sf.Height - m_XTitleBottomMargin);
				}

				if(m_YTitle!=null && m_YTitle.Length>0)
				{
					SizeF sf = g.MeasureString(m_YTitle, SystemFonts.DefaultFont);
					// Moves the origin near the left edge, centers the text along the axis and
					// rotates by 270 degrees so it reads bottom to top.
					g.TranslateTransform(m_YTitleLeftMargin, m_YAxis.Location.Y-(m_YAxis.Length-sf.Width)/2);
					g.RotateTransform(270);
					g.DrawString(m_YTitle, SystemFonts.DefaultFont, m_FontBrush, 0, 0);
					g.ResetTransform();
				}

				// The frame sits one pixel outside the plot area, so the clipped plot never covers
				// it.
				g.DrawRectangle(m_FramePen, m_LeftTopMargin.X-1,m_LeftTopMargin.Y-1, 
					m_XAxis.Length + 2, m_YAxis.Length + 2);

				// Called before the clip and offset are applied.
				if(OnBeforeDrawChart!= null)
				{
					OnBeforeDrawChart(this, e);
				}

				// After this, the plot-relative pixels from LogicToX and LogicToY land inside the
				// plot area, and nothing spills into the margins.
				g.SetClip(m_PlotRectangle);
				g.TranslateTransform(m_LeftTopMargin.X,m_LeftTopMargin.Y);

				PlotLines(g);

				if(OnDrawChart!=null)
				{
					OnDrawChart(this, e);
				}

				m_bNeedRebuild = false;
			}
	
			// When PaintBeforePlot is set, the buffer is not copied here.
			if (!m_PaintBeforePlot)
			{
				m_Graph.PaintToScreen(e.Graphics);
			}
			// OnPlot draws straight onto the screen over the copied image on every paint, with the
			// same clip and offset as the buffer, so its output can change without a rebuild.
			if (OnPlot != null)
			{
				e.Graphics.SetClip(m_PlotRectangle);
				e.Graphics.TranslateTransform(m_LeftTopMargin.X,m_LeftTopMargin.Y);
				OnPlot(this, e);
			}
		}
		
		/// <summary>
		/// Returns a new Graphics owned by the caller, set up like plot drawing, for drawing on the
		/// screen outside OnPaint.
		/// </summary>
		public Graphics CreateScreenGraphics()
		{
			Graphics g = CreateGraphics();
			g.SetClip(m_PlotRectangle);
			g.TranslateTransform(m_LeftTopMargin.X,m_LeftTopMargin.Y);
			return g;
		}

		/// <summary>
		/// Redraws grid, frame and plot into the existing buffer using the current axis layout and
		/// ranges, without recomputing the rectangle or titles. It does nothing while the buffer
		/// has no Graphics, and its handlers receive null event arguments.
		/// </summary>
		public void UpdateChart()
		{
			Graphics g = m_Graph.MemoryGraphics;
			if (g != null)
			{
				g.ResetTransform();
				g.FillRectangle(Brushes.White,m_PlotRectangle);
				m_XAxis.DrawGrid(g, m_AxisPen, Font, m_PlotRectangle.Size.Height, false);
				m_YAxis.DrawGrid(g, m_AxisPen, Font, m_PlotRectangle.Size.Width, false);

				g.DrawRectangle(Pens.Black, m_LeftTopMargin.X-1,m_LeftTopMargin.Y-1, 
					m_XAxis.Length + 2, m_YAxis.Length + 2);

				if(OnBeforeDrawChart!= null)
				{
					OnBeforeDrawChart(this, null);
				}

				g.SetClip(m_PlotRectangle);
				g.TranslateTransform(m_LeftTopMargin.X,m_LeftTopMargin.Y);
				
				PlotLines(g);

				if(OnDrawChart!=null)
				{
					OnDrawChart(this, null);
				}
				// Invalidates without setting the rebuild flag, so the next paint only copies the
				// updated buffer.
				Invalidate();
			}
		}

		public void PlotLines(Graphics g)
		{
			if(m_PlotPoints == null || m_PlotPoints.Length == 0)
			{return;}

			// Bar mode draws a vertical line from value 0 to each point's Y at that point's X.
			if(m_PlotTypeIsBar)
			{
               for(int i = 0; i < m_PlotPoints.Length; i++)
			   {
					DrawLine(m_PlotPen, m_PlotPoints[i].X, 0, m_PlotPoints[i].X, m_PlotPoints[i].Y);
			   }
			}
			else
			{
				// Line mode joins consecutive points, so a single point draws nothing.
				SetLogicStartPoint(m_PlotPoints[0]);
				for(int i = 1; i < m_PlotPoints.Length; i++)
				{
					DrawLineTo(m_PlotPen,m_PlotPoints[i]);
				}
			}		
		}

		public void SetLogicStartPoint(float x, float y)
		{
			m_StartPoint.X = LogicToX(x);
			m_StartPoint.Y = LogicToY(y);
		}

		/// <summary>
		/// Same mapping as LogicToX and LogicToY, written out inline.
		/// </summary>
		public void SetLogicStartPoint(PointF point)
		{
			m_StartPoint.X = m_XAxis.ToPhycical(point.X);
			m_StartPoint.Y = m_YAxis.Length - m_YAxis.ToPhycical(point.Y);;
		}

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			m_Graph.MemoryGraphics.DrawLine(pen, 
						LogicToX(x1), LogicToY(y1),
						LogicToX(x2), LogicToY(y2));
		}

		public void DrawLine(Pen pen, PointF point1, PointF point2)
		{
			m_Graph.MemoryGraphics.DrawLine(pen, 
				LogicToX(point1.X), LogicToY(point1.Y),
				LogicToX(point2.X), LogicToY(point2.Y));
		}

		/// <summary>
		/// Draws from the shared pen position and then moves it to the end point, so successive
		/// calls form a polyline; every DrawLineTo overload shares that one position.
		/// </summary>
		public void DrawLineTo(Pen pen, float x, float y)
		{
			int cx,cy;
			cx = LogicToX(x);
			cy = LogicToY(y);
			m_Graph.MemoryGraphics.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, cx, cy);
			m_StartPoint.X = cx;
			m_StartPoint.Y = cy;
		}

		public void DrawLineTo(Pen pen, PointF point)
		{
			int cx,cy;
			cx = LogicToX(point.X);
			cy = LogicToY(point.Y);
			m_Graph.MemoryGraphics.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, cx, cy);
			m_StartPoint.X = cx;
			m_StartPoint.Y = cy;
		}

		/// <summary>
		/// The radius is in logic units on both axes, so the pixel width and height match only when
		/// the axes share a scale, as YAxisFollowXAxis arranges.
		/// </summary>
		public void DrawCircle(Pen pen, float originX, float originY, float radius)
		{
			int x1,y1,x2,y2;
			x1 = LogicToX(originX-radius);
			y1 = LogicToY(originY+radius);
			x2 = LogicToX(originX+radius);
			y2 = LogicToY(originY-radius);
			
            m_Graph.MemoryGraphics.DrawEllipse(pen, x1, y2, x2-x1, y1-y2);

		}

		/// <summary>
		/// Does the same as the overloads above, but draws on the given Graphics instead of the
		/// buffer.
		/// </summary>
		public void DrawLine(Graphics g, Pen pen, float x1, float y1, float x2, float y2)
		{
			g.DrawLine(pen, 
				LogicToX(x1), LogicToY(y1),
				LogicToX(x2), LogicToY(y2));
		}

		public void DrawLine(Graphics g, Pen pen, PointF point1, PointF point2)
		{
			g.DrawLine(pen, 
				LogicToX(point1.X), LogicToY(point1.Y),
				LogicToX(point2.X), LogicToY(point2.Y));
		}

		public void DrawLineTo(Graphics g, Pen pen, float x, float y)
		{
			int cx,cy;
			cx = LogicToX(x);
			cy = LogicToY(y);
			g.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, cx, cy);
			m_StartPoint.X = cx;
			m_StartPoint.Y = cy;
		}

		public void DrawLineTo(Graphics g, Pen pen, PointF point)
		{
			int cx,cy;
			cx = LogicToX(point.X);
			cy = LogicToY(point.Y);
			g.DrawLine(pen, m_StartPoint.X, m_StartPoint.Y, cx, cy);
			m_StartPoint.X = cx;
			m_StartPoint.Y = cy;
		}

		public void DrawCircle(Graphics g, Pen pen, float originX, float originY, float radius)
		{
			int x1,y1,x2,y2;
			x1 = LogicToX(originX-radius);
			y1 = LogicToY(originY+radius);
			x2 = LogicToX(originX+radius);
			y2 = LogicToY(originY-radius);
			
			g.DrawEllipse(pen, x1, y2, x2-x1, y1-y2);

		}

		/// <summary>
		/// Flags a new buffer and plot rectangle; Refresh then forces an immediate rebuild and
		/// repaint.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{				
			m_bSizeChanged = true;
			base.OnResize(e);
			this.Refresh();
		}

		/// <summary>
		/// Every Refresh, including those from panning and zooming, causes a full rebuild of the
		/// buffer on the next paint.
		/// </summary>
		public override void Refresh()
		{
			m_bNeedRebuild = true;
			base.Refresh ();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//Make sure we don't paint the background, which flickers.
			//Do nothing.
		}

		/// <summary>
		/// Shifts the X range by ratio times its width, clamped to the limits: 0..100 with ratio
		/// 0.1 moves to 10..110, or to 5..105 if MaxLogicLimit.X is 105. Nothing happens when the
		/// range already sits at the limit in that direction.
		/// </summary>
		public void MoveUpDown(float ratio)
		{
			float interval = (XLogicMax - XLogicMin) * ratio;
			if (interval > 0 && m_XLogicMax < m_MaxLogicLimit.X)
			{
				if (m_XLogicMax + interval > m_MaxLogicLimit.X)
				{
					interval = m_MaxLogicLimit.X - m_XLogicMax;
				}
				m_XLogicMax += interval;
				m_XLogicMin += interval;
				Refresh();
			}
			else if (interval < 0 && m_XLogicMin > m_MinLogicLimit.X)
			{
				if (m_XLogicMin + interval < m_MinLogicLimit.X)
				{
					interval = m_MinLogicLimit.X - m_XLogicMin;
				}
				m_XLogicMax += interval;
				m_XLogicMin += interval;
				Refresh();
			}
		}

		/// <summary>
		/// Same shift and clamping, applied to the Y range and the Y limits.
		/// </summary>
		public void MoveLeftRigh(float ratio)
		{
			float interval = (YLogicMax - YLogicMin) * ratio;
			if (interval > 0 && m_YLogicMax < m_MaxLogicLimit.Y)
			{
				if (m_YLogicMax + interval > m_MaxLogicLimit.Y)
				{
					interval = m_MaxLogicLimit.Y - m_YLogicMax;
				}
				m_YLogicMax += interval;
				m_YLogicMin += interval;
				Refresh();
			}
			else if (interval < 0 && m_YLogicMin > m_MinLogicLimit.Y)
			{
				if (m_YLogicMin + interval < m_MinLogicLimit.Y)
				{
					interval = m_MinLogicLimit.Y - m_YLogicMin;
				}
				m_YLogicMax += interval;
				m_YLogicMin += interval;
				Refresh();
			}
		}


		/// <summary>
		/// Narrows each range by ratio times its span at both ends, or only at the top and right
		/// when ZoomKeepLeftBottomAxis is set: 0..100 with 0.1 becomes 10..90, or 0..90. Nothing
		/// happens once either range is at or below limitX or limitY.
		/// </summary>
		public void ZoomIn(float ratio, float limitX, float limitY)
		{
			float rangex = XLogicMax - XLogicMin;
			float rangey = YLogicMax - YLogicMin;
			float intervalX = rangex * ratio;
			float intervalY = rangey * ratio;

			if(rangex > limitX && rangey > limitY)
			{
				XLogicMax -= intervalX;
				YLogicMax -= intervalY;
				if(!ZoomKeepLeftBottomAxis)
				{
					XLogicMin += intervalX;
					YLogicMin += intervalY;
				}
				
				Refresh();
			}
		}

		/// <summary>
		/// Widens both ranges by ratio at each end, or only at the top and right, while either span
		/// is still smaller than the span between the limits; the new bounds are applied as
		/// computed and are not clamped to the limits.
		/// </summary>
		public void ZoomOut(float ratio)
		{
			float rangex = XLogicMax - XLogicMin;
			float rangey = YLogicMax - YLogicMin;
			float intervalX = rangex * ratio;
			float intervalY = rangey * ratio;
			float xmax = XLogicMax + intervalX;
			float xmin = XLogicMin - intervalX;
			float ymax = YLogicMax + intervalY;
			float ymin = YLogicMin - intervalY;
		
			if( rangex < m_MaxLogicLimit.X - m_MinLogicLimit.X
				|| rangey < m_MaxLogicLimit.Y - m_MinLogicLimit.Y)
			{
				XLogicMax = xmax;
				YLogicMax = ymax;
				if(!ZoomKeepLeftBottomAxis)
				{
					XLogicMin = xmin;
					YLogicMin = ymin;
				}

				Refresh();
			}
		}

		#region Drag
		/// <summary>
		/// AllowDrop serves here as the switch for drag panning; a left press inside the plot
		/// starts a drag.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if(!AllowDrop)
				return;

			if(e.Button == MouseButtons.Left)
			{
				m_DragPoint.X = e.X;
				m_DragPoint.Y = e.Y;
				if( m_PlotRectangle.Contains(m_DragPoint))
				{
					m_bBeginDrag = true;
				}
			}
		}

		/// <summary>
		/// Records whether the cursor was switched, so it changes only on entering or leaving the
		/// plot.
		/// </summary>
		bool m_MouseEnteredPlotArea;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(!AllowDrop)
				return;

			if(m_PlotRectangle.Contains(e.X, e.Y))
			{
				if(!m_MouseEnteredPlotArea)
				{
					this.Cursor = m_DragHandCursor;
					m_MouseEnteredPlotArea = true;
				}
			}
			else
			{
				if(m_MouseEnteredPlotArea)
				{
					this.Cursor = Cursors.Default;
				}
				m_MouseEnteredPlotArea = false;
				// Leaving the plot cancels any drag in progress.
				m_bBeginDrag = false;
			}

		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if(!AllowDrop)
				return;

			if(e.Button == MouseButtons.Left && m_bBeginDrag)
			{
				this.Cursor = m_DragHandCursor;
				if(m_PlotRectangle.Contains(e.X, e.Y))
				{
					// Dragging right gives a negative X shift and dragging down a positive Y
					// shift, so the chart moves with the pointer.
					int dragXInterval = -e.X + m_DragPoint.X;
					int dragYInterval = e.Y - m_DragPoint.Y;
					// Both offsets must be nonzero; a purely horizontal or vertical drag changes
					// nothing.
					if(dragXInterval!= 0 && dragYInterval!=0)
					{
						// Dividing pixel offsets by pixels per unit gives logic offsets: a 50 px
						// drag at 2.5 px per unit shifts the range by 20.
						float xInterval = (float)dragXInterval / m_XAxis.LogicScale;
						float yInterval = (float)dragYInterval / m_YAxis.LogicScale;
						// Uses the same clamping as MoveUpDown and MoveLeftRigh.
						if (xInterval > 0 && m_XLogicMax < m_MaxLogicLimit.X)
						{
							if (m_XLogicMax + xInterval > m_MaxLogicLimit.X)
							{
								xInterval = m_MaxLogicLimit.X - m_XLogicMax;
							}
							m_XLogicMax += xInterval;
							m_XLogicMin += xInterval;
							m_bNeedRebuild = true;
						}
						else if (xInterval < 0 && m_XLogicMin > m_MinLogicLimit.X)
						{
							if (m_XLogicMin + xInterval < m_MinLogicLimit.X)
							{
								xInterval = m_MinLogicLimit.X - m_XLogicMin;
							}
							m_XLogicMax += xInterval;
							m_XLogicMin += xInterval;
							m_bNeedRebuild = true;
						}
				
						if (yInterval > 0 && m_YLogicMax < m_MaxLogicLimit.Y)
						{
							if (m_YLogicMax + yInterval > m_MaxLogicLimit.Y)
							{
								yInterval = m_MaxLogicLimit.Y - m_YLogicMax;
							}
							m_YLogicMax += yInterval;
							m_YLogicMin += yInterval;
							m_bNeedRebuild = true;
						}
						else if (yInterval < 0 && m_YLogicMin > m_MinLogicLimit.Y)
						{
							if (m_YLogicMin + yInterval < m_MinLogicLimit.Y)
							{
								yInterval = m_MinLogicLimit.Y - m_YLogicMin;
							}
							m_YLogicMax += yInterval;
							m_YLogicMin += yInterval;
							m_bNeedRebuild = true;
						}
						// Bypasses the Refresh override, so the buffer is rebuilt only if a range
						// actually moved.
						base.Refresh();
					}
				}
			}

			m_bBeginDrag = false;
		}
		#endregion //Drag


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ChartControl
			// 
			this.Name = "ChartControl";
			this.Size = new System.Drawing.Size(399, 257);
			this.ResumeLayout(false);

		}
		#endregion
		
	}
}
